/*
 * Decodes message 9729 as a list of PTrump entries, which PTrump.readLoop reads from the given
 * stream into list.
 */
using Proto;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// 天赋信息
/// </summary>
using PCustomDataType;
namespace Proto
{
    public class TrumpInfoMsg_38_1
    {
		public List<PTrump> list = new List<PTrump>();

		public TrumpInfoMsg_38_1()
        {
        }

        public static int getCode()
        {
            return 9729;
        }
				
  		public void read(MemoryStream msdata)
		{
			PTrump.readLoop(msdata, list);
		}
    }
}

/*
 * Decodes message 9736 as a list of PTrump entries. It uses the same PTrump.readLoop as the other
 * PTrump lists in these messages.
 */
using Proto;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// 天赋属性更新
/// </summary>
using PCustomDataType;
namespace Proto
{
    public class TrumpUpdateMsg_38_8
    {
		public List<PTrump> updateList = new List<PTrump>();

		public TrumpUpdateMsg_38_8()
        {
        }

        public static int getCode()
        {
            return 9736;
        }
				
  		public void read(MemoryStream msdata)
		{
			PTrump.readLoop(msdata, updateList);
		}
    }
}

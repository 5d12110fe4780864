/*
 * Decodes message 8961 as a list of PSysBuff entries. All parsing is left to PSysBuff.readLoop,
 * which receives the stream and the target list.
 */
using Proto;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// 系统buff
/// </summary>
using PCustomDataType;
namespace Proto
{
    public class BuffSysBuffMsg_35_1
    {
		public List<PSysBuff> list = new List<PSysBuff>();

		public BuffSysBuffMsg_35_1()
        {
        }

        public static int getCode()
        {
            return 8961;
        }
				
  		public void read(MemoryStream msdata)
		{
			PSysBuff.readLoop(msdata, list);
		}
    }
}

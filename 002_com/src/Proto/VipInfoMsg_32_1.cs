/*
 * Decodes message 8193 as a byte vip and a uint exp, then a list of byte values that
 * proto_util.readLoopUByte reads into lvl.
 */
using Proto;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// VIP基本信息
/// </summary>
using PCustomDataType;
namespace Proto
{
    public class VipInfoMsg_32_1
    {
		public byte vip = default(byte);
		public uint exp = default(uint);
		/// <summary>
		/// Holds byte values, so each entry falls within 0–255.
		/// </summary>
		public List<byte> lvl = new List<byte>();

		public VipInfoMsg_32_1()
        {
        }

        public static int getCode()
        {
            return 8193;
        }
				
  		public void read(MemoryStream msdata)
		{
			vip = proto_util.readUByte(msdata);
			exp = proto_util.readUInt(msdata);
			proto_util.readLoopUByte(msdata, lvl);
		}
    }
}

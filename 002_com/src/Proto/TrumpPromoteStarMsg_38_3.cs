/*
 * Decodes reply 9731 as a ushort code, a uint id and a byte star, read in order. star is a byte
 * here, unlike the uint star in TrumpShowMsg_38_21.
 */
using Proto;
using System.IO;

/// <summary>
/// 升星返回
/// </summary>
namespace Proto
{
    public class TrumpPromoteStarMsg_38_3
    {
		public ushort code = default(ushort);
		public uint id = default(uint);
		public byte star = default(byte);

		public TrumpPromoteStarMsg_38_3()
        {
        }

        public static int getCode()
        {
            return 9731;
        }
				
  		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
			star = proto_util.readUByte(msdata);
		}
    }
}

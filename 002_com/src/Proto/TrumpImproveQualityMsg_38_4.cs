/*
 * Decodes reply 9732 as a ushort code, a uint id and a byte quality, read in that order. quality
 * is limited to 0–255.
 */
using Proto;
using System.IO;

/// <summary>
/// 升品返回
/// </summary>
namespace Proto
{
    public class TrumpImproveQualityMsg_38_4
    {
		public ushort code = default(ushort);
		public uint id = default(uint);
		public byte quality = default(byte);

		public TrumpImproveQualityMsg_38_4()
        {
        }

        public static int getCode()
        {
            return 9732;
        }
				
  		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			id = proto_util.readUInt(msdata);
			quality = proto_util.readUByte(msdata);
		}
    }
}

/*
 * Decodes reply 9752 as a ushort code followed by two bytes, group and set, read in that order.
 * Each byte is limited to 0–255.
 */
using Proto;
using System.IO;

/// <summary>
/// 使用结果
/// </summary>
namespace Proto
{
    public class TrumpUseSetMsg_38_24
    {
		public ushort code = default(ushort);
		public byte group = default(byte);
		public byte set = default(byte);

		public TrumpUseSetMsg_38_24()
        {
        }

        public static int getCode()
        {
            return 9752;
        }
				
  		public void read(MemoryStream msdata)
		{
			code = proto_util.readUShort(msdata);
			group = proto_util.readUByte(msdata);
			set = proto_util.readUByte(msdata);
		}
    }
}

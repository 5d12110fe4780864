/*
 * Decodes reply 9752 as a ushort code then a byte group. TrumpUseSetMsg_38_24 reads the same two
 * fields before one extra byte.
 */
using Proto;
using System.IO;

namespace Proto
{
    public class TrumpUseGroupMsg_38_24
    {
		public ushort code = default(ushort);
		public byte group = default(byte);

		public TrumpUseGroupMsg_38_24()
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
		}
    }
}

/*
 * Decodes a ushort code followed by a one-byte type. getCode returns 7432, which is 29 × 256 + 8.
 */
using System.IO;

namespace Proto
{
    public class GiftGetLevelGiftMsg_29_8
    {
        public ushort code;
        public byte type;

        public static int getCode()
        {
            return 7432;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            type = proto_util.readUByte(msdata);
        }
    }
}

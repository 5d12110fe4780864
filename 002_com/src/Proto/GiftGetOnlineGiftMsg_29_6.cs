/*
 * Decodes code as a ushort, then type as a single byte. getCode returns 7430, which equals 29 ×
 * 256 + 6.
 */
using System.IO;

namespace Proto
{
    public class GiftGetOnlineGiftMsg_29_6
    {
        public ushort code;
        public byte type;

        public static int getCode()
        {
            return 7430;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            type = proto_util.readUByte(msdata);
        }
    }
}

/*
 * Decodes a ushort code followed by a one-byte day value. getCode gives 7425, which is 29 × 256 +
 * 1.
 */
using System.IO;

namespace Proto
{
    public class GiftGetLoginGiftMsg_29_1
    {
        public ushort code;
        public byte day;

        public static int getCode()
        {
            return 7425;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            day = proto_util.readUByte(msdata);
        }
    }
}

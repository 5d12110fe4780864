/*
 * Decodes a single byte, type, as the whole message body. getCode gives 7433, which is 29 × 256 +
 * 9.
 */
using System.IO;

namespace Proto
{
    public class GiftFirstPayInfoMsg_29_9
    {
        public byte type;

        public static int getCode()
        {
            return 7433;
        }

        public void read(MemoryStream msdata)
        {
            type = proto_util.readUByte(msdata);
        }
    }
}

/*
 * Decodes a body that is just a ushort, code. getCode returns 7434, which equals 29 × 256 + 10.
 */
using System.IO;

namespace Proto
{
    public class GiftGetFirstPayMsg_29_10
    {
        public ushort code;

        public static int getCode()
        {
            return 7434;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
}

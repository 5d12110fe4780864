/*
 * Decodes a byte status before a ushort times, the reverse of the code-first order of most
 * messages here. getCode is 7427, which is 29 × 256 + 3.
 */
using System.IO;

namespace Proto
{
    public class GiftSignInfoMsg_29_3
    {
        public byte status;
        public ushort times;

        public static int getCode()
        {
            return 7427;
        }

        public void read(MemoryStream msdata)
        {
            status = proto_util.readUByte(msdata);
            times = proto_util.readUShort(msdata);
        }
    }
}

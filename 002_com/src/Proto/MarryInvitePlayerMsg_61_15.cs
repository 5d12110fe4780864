/*
 * Decodes a body of exactly one unsigned 16-bit value into code; the bytes 00 05 give 5.
 */
using System.IO;

namespace Proto
{
    public class MarryInvitePlayerMsg_61_15
    {
        public ushort code;

        public static int getCode()
        {
            return 15631;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
}

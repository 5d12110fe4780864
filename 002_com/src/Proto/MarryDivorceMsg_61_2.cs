/*
 * Decodes a two-byte body into code, the only field, as an unsigned big-endian 16-bit value.
 */
using System.IO;

namespace Proto
{
    public class MarryDivorceMsg_61_2
    {
        public ushort code;

        public static int getCode()
        {
            return 15618;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
}

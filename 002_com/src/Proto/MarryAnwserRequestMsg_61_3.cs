/*
 * Decodes a message whose body is a single unsigned 16-bit value, taken from two big-endian bytes
 * into code.
 */
using System.IO;

namespace Proto
{
    public class MarryAnwserRequestMsg_61_3
    {
        public ushort code;

        public static int getCode()
        {
            return 15619;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
        }
    }
}

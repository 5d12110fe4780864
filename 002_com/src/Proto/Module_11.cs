/*
 * Fills request bodies in the caller's stream: write_11_1 adds nothing, and write_11_2 writes key,
 * then value.
 */
using System.IO;

namespace Proto
{
    public class Module_11
    {
        public static void write_11_1(MemoryStream msdata)
        {
        }
        public static void write_11_2(MemoryStream msdata, uint key, uint value)
        {
            proto_util.writeUInt(msdata, key);
            proto_util.writeUInt(msdata, value);
        }
    }
}

/*
 * write_27_0 and write_27_2 write nothing; write_27_1 appends takeid as one byte, which limits it
 * to 0–255.
 */
using System.IO;

namespace Proto
{
    public class Module_27
    {
        public static void write_27_0(MemoryStream msdata)
        {
        }
        public static void write_27_1(MemoryStream msdata, byte takeid)
        {
    		proto_util.writeUByte(msdata,takeid);
        }
        public static void write_27_2(MemoryStream msdata)
        {
        }
    }
}

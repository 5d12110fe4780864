/*
 * Four of the five writers send no body; only write_25_4 appends a single byte index, so the index
 * must fit in 0–255.
 */
using System.IO;

namespace Proto
{
    public class Module_25
    {
        public static void write_25_0(MemoryStream msdata)
        {
        }
        public static void write_25_1(MemoryStream msdata)
        {
        }
        public static void write_25_2(MemoryStream msdata)
        {
        }
        public static void write_25_3(MemoryStream msdata)
        {
        }
        public static void write_25_4(MemoryStream msdata, byte index)
        {
    		proto_util.writeUByte(msdata,index);
        }
    }
}

/*
 * Two of the three writers leave the stream untouched; only write_17_2 appends a body, the uint
 * type.
 */
using System.IO;

namespace Proto
{
    public class Module_17
    {
        public static void write_17_1(MemoryStream msdata)
        {
        }
        public static void write_17_2(MemoryStream msdata, uint type)
        {
    		proto_util.writeUInt(msdata,type);
        }
        public static void write_17_3(MemoryStream msdata)
        {
        }
    }
}

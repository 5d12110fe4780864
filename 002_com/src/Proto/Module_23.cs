/*
 * write_23_1 and write_23_4 write nothing; write_23_3 appends an id and write_23_5 a num, each as
 * a single uint.
 */
using System.IO;

namespace Proto
{
    public class Module_23
    {
        public static void write_23_1(MemoryStream msdata)
        {
        }
        public static void write_23_3(MemoryStream msdata, uint id)
        {
    		proto_util.writeUInt(msdata,id);
        }
        public static void write_23_4(MemoryStream msdata)
        {
        }
        public static void write_23_5(MemoryStream msdata, uint num)
        {
    		proto_util.writeUInt(msdata,num);
        }
    }
}

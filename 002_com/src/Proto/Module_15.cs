/*
 * Writes page-scoped request bodies: write_15_1 appends the page byte, id and num in that order,
 * and write_15_2 writes only the page.
 */
using System.IO;

namespace Proto
{
    public class Module_15
    {
        public static void write_15_1(MemoryStream msdata, byte page, uint id, uint num)
        {
    		proto_util.writeUByte(msdata,page);
    		proto_util.writeUInt(msdata,id);
    		proto_util.writeUInt(msdata,num);
        }
        public static void write_15_2(MemoryStream msdata, byte page)
        {
    		proto_util.writeUByte(msdata,page);
        }
    }
}

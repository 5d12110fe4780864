/*
 * Appends a ushort type followed by a byte page, in that order.
 */
using System.IO;

namespace Proto
{
    public class Module_20
    {
        public static void write_20_1(MemoryStream msdata, ushort type, byte page)
        {
    		proto_util.writeUShort(msdata,type);
    		proto_util.writeUByte(msdata,page);
        }
    }
}

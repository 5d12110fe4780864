/*
 * write_16_1 writes nothing; write_16_2 writes id, then num, each as a ushort, so both are capped
 * at 65535.
 */
using System.IO;

namespace Proto
{
    public class Module_16
    {
        public static void write_16_1(MemoryStream msdata)
        {
        }
        public static void write_16_2(MemoryStream msdata, ushort id, ushort num)
        {
    		proto_util.writeUShort(msdata,id);
    		proto_util.writeUShort(msdata,num);
        }
    }
}

/*
 * write_18_1 adds nothing to the stream; write_18_2 appends id, then type, both as uints.
 */
using System.IO;

namespace Proto
{
    public class Module_18
    {
        public static void write_18_1(MemoryStream msdata)
        {
        }
        public static void write_18_2(MemoryStream msdata, uint id, uint type)
        {
    		proto_util.writeUInt(msdata,id);
    		proto_util.writeUInt(msdata,type);
        }
    }
}

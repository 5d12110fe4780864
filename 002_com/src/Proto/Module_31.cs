/*
 * Encodes request bodies: one writes no fields, and two each write a single seqId byte to msdata.
 */
using System.IO;

namespace Proto
{
    public class Module_31
    {
        public static void write_31_27(MemoryStream msdata)
        {
        }

        public static void write_31_28(MemoryStream msdata, byte seqId)
        {
            proto_util.writeUByte(msdata, seqId);
        }

        public static void write_31_29(MemoryStream msdata, byte seqId)
        {
            proto_util.writeUByte(msdata, seqId);
        }
    }
}

/*
 * Encodes request bodies. write_3_2 and write_3_52 write nothing; each other method appends its
 * single argument to msdata big-endian.
 */
using System.IO;

namespace Proto
{
    public class Module_3
    {
        public static void write_3_2(MemoryStream msdata)
        {
        }

        /// <summary>
        /// Writes name as a two-byte UTF-8 byte length followed by the bytes. A null name is sent
        /// as length zero, and "é" becomes 00 02 C3 A9.
        /// </summary>
        public static void write_3_7(MemoryStream msdata, string name)
        {
            proto_util.writeString(msdata, name);
        }

        public static void write_3_8(MemoryStream msdata, string name)
        {
            proto_util.writeString(msdata, name);
        }

        public static void write_3_43(MemoryStream msdata, byte type)
        {
            proto_util.writeUByte(msdata, type);
        }

        public static void write_3_52(MemoryStream msdata)
        {
        }

        /// <summary>
        /// skillId takes four bytes, so 1001 is written as 00 00 03 E9.
        /// </summary>
        public static void write_3_53(MemoryStream msdata, uint skillId)
        {
            proto_util.writeUInt(msdata, skillId);
        }

        public static void write_3_54(MemoryStream msdata, uint skillId)
        {
            proto_util.writeUInt(msdata, skillId);
        }

        public static void write_3_55(MemoryStream msdata, byte type)
        {
            proto_util.writeUByte(msdata, type);
        }
    }
}

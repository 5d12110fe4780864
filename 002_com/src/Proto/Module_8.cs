/*
 * Encodes request bodies. Ten of the thirteen methods take only the stream and write nothing; the
 * other three append fields through proto_util or PTrumpSet.writeLoop.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    public class Module_8
    {
        public static void write_8_20(MemoryStream msdata)
        {
        }

        public static void write_8_21(MemoryStream msdata)
        {
        }

        public static void write_8_22(MemoryStream msdata)
        {
        }

        public static void write_8_23(MemoryStream msdata)
        {
        }

        public static void write_8_24(MemoryStream msdata)
        {
        }

        public static void write_8_27(MemoryStream msdata)
        {
        }

        public static void write_8_30(MemoryStream msdata)
        {
        }

        public static void write_8_31(MemoryStream msdata)
        {
        }

        public static void write_8_33(MemoryStream msdata)
        {
        }

        /// <summary>
        /// A single byte, so page can only range from 0 to 255.
        /// </summary>
        public static void write_8_34(MemoryStream msdata, byte page)
        {
            proto_util.writeUByte(msdata, page);
        }

        /// <summary>
        /// Order matters: the member ids go first, as a signed 16-bit count followed by eight bytes
        /// per id, and then the trump sets through PTrumpSet.writeLoop. Two members give 00 02
        /// followed by sixteen bytes.
        /// </summary>
        public static void write_8_35(MemoryStream msdata, List<ulong> memberList, List<PTrumpSet> trumpSetList)
        {
            proto_util.writeLoopULong(msdata, memberList);
            PTrumpSet.writeLoop(msdata, trumpSetList);
        }

        public static void write_8_41(MemoryStream msdata)
        {
        }

        public static void write_8_43(MemoryStream msdata, byte type)
        {
            proto_util.writeUByte(msdata, type);
        }
    }
}

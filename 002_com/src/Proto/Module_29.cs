/*
 * Writes request bodies, one static method per request. Each method appends its parameters to
 * msdata through proto_util, big-endian and in parameter order. A method whose only parameter is
 * the stream writes nothing, so that request's body is empty. No method reads anything back or
 * checks its values, and the caller owns the stream and its position.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class Module_29
    {
        /// <summary>
        /// The body is empty: the stream is left untouched.
        /// </summary>
        public static void write_29_0(MemoryStream msdata)
        {
        }

        /// <summary>
        /// The body is the single byte day.
        /// </summary>
        public static void write_29_1(MemoryStream msdata, byte day)
        {
            proto_util.writeUByte(msdata, day);
        }

        public static void write_29_5(MemoryStream msdata)
        {
        }

        /// <summary>
        /// One-byte body. write_29_8, write_29_37 and write_29_40 use the same single-byte layout.
        /// </summary>
        public static void write_29_6(MemoryStream msdata, byte type)
        {
            proto_util.writeUByte(msdata, type);
        }

        public static void write_29_7(MemoryStream msdata)
        {
        }

        public static void write_29_8(MemoryStream msdata, byte type)
        {
            proto_util.writeUByte(msdata, type);
        }

        public static void write_29_9(MemoryStream msdata)
        {
        }

        public static void write_29_10(MemoryStream msdata)
        {
        }

        public static void write_29_11(MemoryStream msdata)
        {
        }

        /// <summary>
        /// Two-byte body. write_29_13 and write_29_46 write their ushort id the same way.
        /// </summary>
        public static void write_29_12(MemoryStream msdata, ushort id)
        {
            proto_util.writeUShort(msdata, id);
        }

        public static void write_29_13(MemoryStream msdata, ushort id)
        {
            proto_util.writeUShort(msdata, id);
        }

        public static void write_29_14(MemoryStream msdata)
        {
        }

        /// <summary>
        /// Five-byte body, id then index: id 7 with index 2 gives 00 00 00 07 02. write_29_32 uses
        /// the same layout.
        /// </summary>
        public static void write_29_16(MemoryStream msdata, uint id, byte index)
        {
            proto_util.writeUInt(msdata, id);
            proto_util.writeUByte(msdata, index);
        }

        public static void write_29_20(MemoryStream msdata)
        {
        }

        public static void write_29_30(MemoryStream msdata)
        {
        }

        public static void write_29_32(MemoryStream msdata, uint id, byte index)
        {
            proto_util.writeUInt(msdata, id);
            proto_util.writeUByte(msdata, index);
        }

        public static void write_29_34(MemoryStream msdata)
        {
        }

        /// <summary>
        /// Four-byte body. write_29_38 and write_29_47 write their uint id the same way.
        /// </summary>
        public static void write_29_36(MemoryStream msdata, uint id)
        {
            proto_util.writeUInt(msdata, id);
        }

        public static void write_29_37(MemoryStream msdata, byte type)
        {
            proto_util.writeUByte(msdata, type);
        }

        public static void write_29_38(MemoryStream msdata, uint id)
        {
            proto_util.writeUInt(msdata, id);
        }

        public static void write_29_39(MemoryStream msdata)
        {
        }

        public static void write_29_40(MemoryStream msdata, byte type)
        {
            proto_util.writeUByte(msdata, type);
        }

        public static void write_29_41(MemoryStream msdata)
        {
        }

        /// <summary>
        /// Here type is a uint and takes four bytes, unlike the one-byte type parameters of the
        /// other methods in this class.
        /// </summary>
        public static void write_29_42(MemoryStream msdata, uint type)
        {
            proto_util.writeUInt(msdata, type);
        }

        /// <summary>
        /// Writes a signed 16-bit count, then each string as a 16-bit byte length followed by UTF-8
        /// bytes. A null entry is written with length zero. The list ["ab"] becomes 00 01 00 02 61
        /// 62, and an empty list becomes 00 00.
        /// </summary>
        public static void write_29_44(MemoryStream msdata, List<string> fbUsers)
        {
            proto_util.writeLoopString(msdata, fbUsers);
        }

        public static void write_29_45(MemoryStream msdata)
        {
        }

        public static void write_29_46(MemoryStream msdata, ushort id)
        {
            proto_util.writeUShort(msdata, id);
        }

        public static void write_29_47(MemoryStream msdata, uint id)
        {
            proto_util.writeUInt(msdata, id);
        }

        public static void write_29_51(MemoryStream msdata)
        {
        }
    }
}

/*
 * Encodes request bodies. Methods with arguments append them to msdata in parameter order through
 * proto_util or PPath.writeLoop; write_4_3 and write_4_15 write nothing.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    public class Module_4
    {
        public static void write_4_1(MemoryStream msdata, uint mapId)
        {
            proto_util.writeUInt(msdata, mapId);
        }

        /// <summary>
        /// Four bytes, x before y: x 300 and y 20 become 01 2C 00 14.
        /// </summary>
        public static void write_4_2(MemoryStream msdata, ushort x, ushort y)
        {
            proto_util.writeUShort(msdata, x);
            proto_util.writeUShort(msdata, y);
        }

        /// <summary>
        /// The body is empty.
        /// </summary>
        public static void write_4_3(MemoryStream msdata)
        {
        }

        public static void write_4_15(MemoryStream msdata)
        {
        }

        /// <summary>
        /// The whole paths list, including how it is laid out, is written by PPath.writeLoop.
        /// </summary>
        public static void write_4_6(MemoryStream msdata, List<PPath> paths)
        {
            PPath.writeLoop(msdata, paths);
        }

        public static void write_4_13(MemoryStream msdata, ulong id)
        {
            proto_util.writeULong(msdata, id);
        }

        /// <summary>
        /// Nine bytes: four for petId, one for isJump (01 for true, 00 for false), then two each
        /// for x and y.
        /// </summary>
        public static void write_4_23(MemoryStream msdata, uint petId, bool isJump, ushort x, ushort y)
        {
            proto_util.writeUInt(msdata, petId);
            proto_util.writeBool(msdata, isJump);
            proto_util.writeUShort(msdata, x);
            proto_util.writeUShort(msdata, y);
        }

        public static void write_4_28(MemoryStream msdata, uint id)
        {
            proto_util.writeUInt(msdata, id);
        }

        public static void write_4_30(MemoryStream msdata, uint mapId)
        {
            proto_util.writeUInt(msdata, mapId);
        }

        public static void write_4_31(MemoryStream msdata, uint mapId)
        {
            proto_util.writeUInt(msdata, mapId);
        }
    }
}

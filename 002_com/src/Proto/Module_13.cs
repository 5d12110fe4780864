/*
 * Encodes a single request body by appending seven big-endian fields to msdata in a fixed order.
 */
using System.IO;

namespace Proto
{
    public class Module_13
    {
        /// <summary>
        /// trumpId defaults to zero but is written in every case, so the body is 8+4+4+2+1+8+4 = 31
        /// bytes long.
        /// </summary>
        public static void write_13_14(MemoryStream msdata, ulong rid, uint petId, uint buffId, ushort buffLevel, byte actorType, ulong targetId, uint trumpId = 0)
        {
            proto_util.writeULong(msdata, rid);
            proto_util.writeUInt(msdata, petId);
            proto_util.writeUInt(msdata, buffId);
            proto_util.writeUShort(msdata, buffLevel);
            proto_util.writeUByte(msdata, actorType);
            proto_util.writeULong(msdata, targetId);
            proto_util.writeUInt(msdata, trumpId);
        }
    }
}

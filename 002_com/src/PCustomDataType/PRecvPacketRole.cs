/*
 * Decodes a record of roleId, name, diam and time from a MemoryStream, and a counted list of such
 * records through readLoop.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    public class PRecvPacketRole
    {
        public ulong roleId;
        public string name = string.Empty;
        public uint diam;
        public uint time;

        /// <summary>
        /// Each call advances the stream, so the four reads must stay in this order. Swapping two
        /// of them would misplace every later value.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            roleId = proto_util.readULong(msdata);
            name = proto_util.readString(msdata);
            diam = proto_util.readUInt(msdata);
            time = proto_util.readUInt(msdata);
        }

        public static void readLoop(MemoryStream msdata, List<PRecvPacketRole> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PRecvPacketRole item = new PRecvPacketRole();
                item.read(msdata);
                p.Add(item);
            }
        }
    }
}

/*
 * Reads guild member records from a binary message: read fills one member's fields in a fixed
 * order, and readLoop reads a count and then that many members into the caller's list.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    public class PGuildMember
    {
        public ulong id;
        /// <summary>
        /// Starts as an empty string rather than null, so a member that has not been read still has
        /// a usable name.
        /// </summary>
        public string name = string.Empty;
        public byte job;
        public byte lvl;
        public byte vip;
        public byte position;
        public uint contribution;
        public uint fightPoint;
        public uint lastLogoutTime;

        /// <summary>
        /// The name, read second, is the only string; job, lvl, vip and position are single bytes,
        /// so each holds 0 to 255, while the id is an unsigned long.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            id = proto_util.readULong(msdata);
            name = proto_util.readString(msdata);
            job = proto_util.readUByte(msdata);
            lvl = proto_util.readUByte(msdata);
            vip = proto_util.readUByte(msdata);
            position = proto_util.readUByte(msdata);
            contribution = proto_util.readUInt(msdata);
            fightPoint = proto_util.readUInt(msdata);
            lastLogoutTime = proto_util.readUInt(msdata);
        }

        public static void readLoop(MemoryStream msdata, List<PGuildMember> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PGuildMember item = new PGuildMember();
                item.read(msdata);
                p.Add(item);
            }
        }
    }
}

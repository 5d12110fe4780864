/*
 * Reads the roles shown on a map from a binary message. read fills one role's identity, looks,
 * position and hit points in a fixed order, and readLoop reads a count and then that many roles
 * into the caller's list.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    public class PMapRole
    {
        public ulong id;
        public string name = string.Empty;
        public byte job;
        public byte sex;
        public ushort level;
        public byte vip;
        public byte fightCamp;
        /// <summary>
        /// Map position, each coordinate an unsigned 16-bit value from 0 to 65535.
        /// </summary>
        public ushort x;
        public ushort y;
        public uint hpCur;
        public uint hpFull;
        public uint weaponId;
        public uint fashionId;
        public uint wingId;

        /// <summary>
        /// Reads fourteen fields in declaration order. Level, x and y are 16-bit, while job, sex,
        /// vip and fightCamp are single bytes, so every width must match the sender's or the fields
        /// after it shift.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            id = proto_util.readULong(msdata);
            name = proto_util.readString(msdata);
            job = proto_util.readUByte(msdata);
            sex = proto_util.readUByte(msdata);
            level = proto_util.readUShort(msdata);
            vip = proto_util.readUByte(msdata);
            fightCamp = proto_util.readUByte(msdata);
            x = proto_util.readUShort(msdata);
            y = proto_util.readUShort(msdata);
            hpCur = proto_util.readUInt(msdata);
            hpFull = proto_util.readUInt(msdata);
            weaponId = proto_util.readUInt(msdata);
            fashionId = proto_util.readUInt(msdata);
            wingId = proto_util.readUInt(msdata);
        }

        /// <summary>
        /// Roles are appended to p in stream order; a count of zero or below adds none.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PMapRole> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PMapRole item = new PMapRole();
                item.read(msdata);
                p.Add(item);
            }
        }
    }
}

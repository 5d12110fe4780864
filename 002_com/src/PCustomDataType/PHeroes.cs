/*
 * Reads hero ranking records from a binary message: read fills one entry in a fixed order, and
 * readLoop reads a count and then that many entries.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    public class PHeroes
    {
        public ulong roleId;
        public ushort rank;
        /// <summary>
        /// Has no initial value, so it stays null until read fills it.
        /// </summary>
        public string name;
        public uint level;
        public uint fightNum;
        public byte job;
        public byte sex;

        /// <summary>
        /// rank is a 16-bit value and job and sex single bytes, so the widths read here must match
        /// the sender's for the later fields to line up.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            roleId = proto_util.readULong(msdata);
            rank = proto_util.readUShort(msdata);
            name = proto_util.readString(msdata);
            level = proto_util.readUInt(msdata);
            fightNum = proto_util.readUInt(msdata);
            job = proto_util.readUByte(msdata);
            sex = proto_util.readUByte(msdata);
        }

        public static void readLoop(MemoryStream msdata, List<PHeroes> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PHeroes item = new PHeroes();
                item.read(msdata);
                p.Add(item);
            }
        }
    }
}

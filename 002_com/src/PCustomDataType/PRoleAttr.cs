/*
 * Decodes a full role attribute block from a MemoryStream: numbers and three strings in
 * declaration order, followed by a nested PBaseAttr that reads its own fields from the same
 * stream. readLoop decodes a counted list of these blocks, using one new instance per entry.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    public class PRoleAttr
    {
        public ulong id;
        public string name = string.Empty;
        public byte job;
        public byte level;
        public byte vip;
        public uint exp;
        public uint expFull;
        public uint guildId;
        public string guildName = string.Empty;
        public uint charm;
        public uint stateLevel;
        public string loveName = string.Empty;
        public uint loveIntimate;
        public uint weapon;
        public uint weaponStar;
        public uint fashion;
        public uint fashionStar;
        public uint wing;
        public byte wingAwakeLevel;
        /// <summary>
        /// Created together with the instance so that read can fill it in place. Each PRoleAttr
        /// built in readLoop therefore gets its own attr.
        /// </summary>
        public PBaseAttr attr = new PBaseAttr();

        public void read(MemoryStream msdata)
        {
            id = proto_util.readULong(msdata);
            name = proto_util.readString(msdata);
            job = proto_util.readUByte(msdata);
            level = proto_util.readUByte(msdata);
            vip = proto_util.readUByte(msdata);
            exp = proto_util.readUInt(msdata);
            expFull = proto_util.readUInt(msdata);
            guildId = proto_util.readUInt(msdata);
            // guildName and loveName are strings placed between numeric fields. A string read out
            // of place would shift every following field.
            guildName = proto_util.readString(msdata);
            charm = proto_util.readUInt(msdata);
            stateLevel = proto_util.readUInt(msdata);
            loveName = proto_util.readString(msdata);
            loveIntimate = proto_util.readUInt(msdata);
            weapon = proto_util.readUInt(msdata);
            weaponStar = proto_util.readUInt(msdata);
            fashion = proto_util.readUInt(msdata);
            fashionStar = proto_util.readUInt(msdata);
            wing = proto_util.readUInt(msdata);
            // wingAwakeLevel is read as a single byte, while the values just before it are uint.
            wingAwakeLevel = proto_util.readUByte(msdata);
            // Must stay last, because attr's data follows wingAwakeLevel in the stream and read
            // returns only after attr has consumed it.
            attr.read(msdata);
        }

        public static void readLoop(MemoryStream msdata, List<PRoleAttr> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PRoleAttr item = new PRoleAttr();
                item.read(msdata);
                p.Add(item);
            }
        }
    }
}

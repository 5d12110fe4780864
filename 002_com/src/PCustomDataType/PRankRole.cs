/*
 * Decodes one role record from a MemoryStream by reading its six fields in declaration order.
 * readLoop decodes a counted list of these records by calling read once per entry on a new
 * instance.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    public class PRankRole
    {
        public ulong userid;
        public string name = string.Empty;
        public byte job;
        public byte lvl;
        public byte vip;
        public uint fightpoint;

        public void read(MemoryStream msdata)
        {
            userid = proto_util.readULong(msdata);
            name = proto_util.readString(msdata);
            job = proto_util.readUByte(msdata);
            lvl = proto_util.readUByte(msdata);
            vip = proto_util.readUByte(msdata);
            fightpoint = proto_util.readUInt(msdata);
        }

        /// <summary>
        /// Adds to p without clearing it, so entries already in p stay. A count of zero or less
        /// leaves p unchanged.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PRankRole> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PRankRole item = new PRankRole();
                item.read(msdata);
                p.Add(item);
            }
        }
    }
}

/*
 * Reads pet hit point records, each an id with current and full hp, from a binary message.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    public class PPetHp
    {
        public uint id;
        public uint hp;
        public uint hpFull;

        /// <summary>
        /// Reads three unsigned 32-bit values in order: id, then hp, then hpFull.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            id = proto_util.readUInt(msdata);
            hp = proto_util.readUInt(msdata);
            hpFull = proto_util.readUInt(msdata);
        }

        /// <summary>
        /// Appends in stream order; a count of zero or below adds nothing.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PPetHp> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PPetHp item = new PPetHp();
                item.read(msdata);
                p.Add(item);
            }
        }
    }
}

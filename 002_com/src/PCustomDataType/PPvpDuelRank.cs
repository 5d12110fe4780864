/*
 * Reads duel ranking entries from a binary message: a name, a score and a win count, collected by
 * readLoop after a count.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    public class PPvpDuelRank
    {
        public string name = string.Empty;
        public uint score;
        public ushort winTimes;

        /// <summary>
        /// Name first, then score as an unsigned 32-bit value and winTimes as a 16-bit one, from 0
        /// to 65535.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            name = proto_util.readString(msdata);
            score = proto_util.readUInt(msdata);
            winTimes = proto_util.readUShort(msdata);
        }

        public static void readLoop(MemoryStream msdata, List<PPvpDuelRank> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PPvpDuelRank item = new PPvpDuelRank();
                item.read(msdata);
                p.Add(item);
            }
        }
    }
}

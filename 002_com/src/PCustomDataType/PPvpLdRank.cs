/*
 * Reads battle ranking entries from a binary message: position, name, score and kill count,
 * collected by readLoop after a count.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    public class PPvpLdRank
    {
        public ushort pos;
        public string name = string.Empty;
        public uint score;
        public uint kill;

        /// <summary>
        /// pos is read as a 16-bit value before the name, so it ranges from 0 to 65535.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            pos = proto_util.readUShort(msdata);
            name = proto_util.readString(msdata);
            score = proto_util.readUInt(msdata);
            kill = proto_util.readUInt(msdata);
        }

        public static void readLoop(MemoryStream msdata, List<PPvpLdRank> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PPvpLdRank item = new PPvpLdRank();
                item.read(msdata);
                p.Add(item);
            }
        }
    }
}

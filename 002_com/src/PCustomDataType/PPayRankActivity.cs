/*
 * Reads pay ranking activity records from a binary message: each has its type, texts, time span
 * and the player's own amount, followed by a nested list of ranked roles.
 */
using System.Collections.Generic;
using System.IO;
using Proto;

namespace PCustomDataType
{
    public class PPayRankActivity
    {
        public byte type;
        public string name = string.Empty;
        public string desc = string.Empty;
        public uint startTime;
        public uint endTime;
        public uint myDiam;
        public List<PPayRankRole> list = new List<PPayRankRole>();

        /// <summary>
        /// The ranked roles come last as a counted list, and PPayRankRole.read reads each one in
        /// full before the next begins.
        /// </summary>
        public void read(MemoryStream msdata)
        {
            type = proto_util.readUByte(msdata);
            name = proto_util.readString(msdata);
            desc = proto_util.readString(msdata);
            startTime = proto_util.readUInt(msdata);
            endTime = proto_util.readUInt(msdata);
            myDiam = proto_util.readUInt(msdata);
            PPayRankRole.readLoop(msdata, list);
        }

        /// <summary>
        /// Activities are appended to p in stream order; a count of zero or below adds none.
        /// </summary>
        public static void readLoop(MemoryStream msdata, List<PPayRankActivity> p)
        {
            int count = proto_util.readShort(msdata);
            for (int i = 0; i < count; i++)
            {
                PPayRankActivity item = new PPayRankActivity();
                item.read(msdata);
                p.Add(item);
            }
        }
    }
}

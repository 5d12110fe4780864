/*
 * Decodes pos in two bytes, score and kill in four bytes each, then rewardState as a
 * count-prefixed list of two-byte values, so the list begins at byte ten.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class PvpLdSelfInfoMsg_59_3
    {
        public ushort pos;
        public uint score;
        public uint kill;
        public List<ushort> rewardState = new List<ushort>();

        public static int getCode()
        {
            return 15107;
        }

        public void read(MemoryStream msdata)
        {
            pos = proto_util.readUShort(msdata);
            score = proto_util.readUInt(msdata);
            kill = proto_util.readUInt(msdata);
            proto_util.readLoopUShort(msdata, rewardState);
        }
    }
}

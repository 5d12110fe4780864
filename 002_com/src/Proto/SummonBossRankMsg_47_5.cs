/*
 * Decodes message 0x2f05 (47 and 5): a uint seqId, then PSummonBossRank.readLoop fills rankList.
 */
using PCustomDataType;
using Proto;
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class SummonBossRankMsg_47_5
    {
        public uint seqId;
        public List<PCustomDataType.PSummonBossRank> rankList = new List<PSummonBossRank>();

        public SummonBossRankMsg_47_5()
        {
        }

        public static int getCode()
        {
            return 0x2f05;
        }

        public void read(MemoryStream msdata)
        {
            this.seqId = proto_util.readUInt(msdata);
            // Read after seqId, matching the order on the wire.
            PCustomDataType.PSummonBossRank.readLoop(msdata, this.rankList);
        }
    }
}

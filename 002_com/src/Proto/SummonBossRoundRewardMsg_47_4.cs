/*
 * Decodes message 0x2f04 (47 and 4) with the same layout as the _47_3 round reward class: a uint
 * myDamge, then a PKeyValue list into reward.
 */
using PCustomDataType;
using Proto;
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class SummonBossRoundRewardMsg_47_4
    {
        public uint myDamge;
        public List<PCustomDataType.PKeyValue> reward = new List<PKeyValue>();

        public SummonBossRoundRewardMsg_47_4()
        {
        }

        public static int getCode()
        {
            // SummonBossUpdateMsg_47_4 also returns 0x2f04.
            return 0x2f04;
        }

        public void read(MemoryStream msdata)
        {
            this.myDamge = proto_util.readUInt(msdata);
            PCustomDataType.PKeyValue.readLoop(msdata, this.reward);
        }
    }
}

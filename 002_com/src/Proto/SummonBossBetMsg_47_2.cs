/*
 * Decodes message 0x2f02 (47 and 2): ushort code, ushort id and byte betRate, then
 * proto_util.readLoopUInt fills betBoss with uint values.
 */
using PCustomDataType;
using Proto;
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class SummonBossBetMsg_47_2
    {
        public ushort code;
        public ushort id;
        public byte betRate;
        public List<uint> betBoss = new List<uint>();

        public SummonBossBetMsg_47_2()
        {
        }

        public static int getCode()
        {
            // SummonBossDoMsg_47_2 returns this same value but reads a different layout.
            return 0x2f02;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.id = proto_util.readUShort(msdata);
            this.betRate = proto_util.readUByte(msdata);
            proto_util.readLoopUInt(msdata, this.betBoss);
        }
    }
}

/*
 * Decodes message 0x2f03 (47 and 3): a ushort code, then two uints, seqId and price. The same
 * value is returned by SummonBossRoundRewardMsg_47_3.
 */
namespace Proto
{
    using System.IO;

    public class SummonBossAuctionMsg_47_3
    {
        public ushort code;
        public uint seqId;
        public uint price;

        public SummonBossAuctionMsg_47_3()
        {
        }

        public static int getCode()
        {
            return 0x2f03;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.seqId = proto_util.readUInt(msdata);
            this.price = proto_util.readUInt(msdata);
        }
    }
}

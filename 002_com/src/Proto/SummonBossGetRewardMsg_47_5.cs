/*
 * Decodes message 0x2f05 (47 and 5): ushort code, ushort id, then a byte type.
 */
namespace Proto
{
    using System.IO;

    public class SummonBossGetRewardMsg_47_5
    {
        public ushort code;
        public ushort id;
        public byte type;

        public SummonBossGetRewardMsg_47_5()
        {
        }

        public static int getCode()
        {
            // SummonBossRankMsg_47_5 returns the same value.
            return 0x2f05;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.id = proto_util.readUShort(msdata);
            this.type = proto_util.readUByte(msdata);
        }
    }
}

/*
 * Decodes message 0x2f07 (47 and 7) as two ushorts, damageRate then awardRate.
 */
namespace Proto
{
    using System.IO;

    public class SummonBossDamageInfoMsg_47_7
    {
        public ushort damageRate;
        public ushort awardRate;

        public SummonBossDamageInfoMsg_47_7()
        {
        }

        public static int getCode()
        {
            // SummonBossUpdateMsg_47_7 also returns 0x2f07.
            return 0x2f07;
        }

        public void read(MemoryStream msdata)
        {
            this.damageRate = proto_util.readUShort(msdata);
            this.awardRate = proto_util.readUShort(msdata);
        }
    }
}

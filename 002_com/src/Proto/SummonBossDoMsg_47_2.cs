/*
 * Decodes message 0x2f02 (47 and 2) as a ushort code followed by a uint seqId.
 */
namespace Proto
{
    using System.IO;

    public class SummonBossDoMsg_47_2
    {
        public ushort code;
        public uint seqId;

        public SummonBossDoMsg_47_2()
        {
        }

        public static int getCode()
        {
            return 0x2f02;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.seqId = proto_util.readUInt(msdata);
        }
    }
}

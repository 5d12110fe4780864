/*
 * Decodes message 0x3003, where 0x30 is 48 and 0x03 is 3, as a ushort code followed by a uint id.
 */
namespace Proto
{
    using System.IO;

    public class GrowTaskGetRewardMsg_48_3
    {
        public ushort code;
        public uint id;

        public GrowTaskGetRewardMsg_48_3()
        {
        }

        public static int getCode()
        {
            return 0x3003;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.id = proto_util.readUInt(msdata);
        }
    }
}

/*
 * Decodes message 0x3301 (51 and 1): a ushort code and a byte id.
 */
namespace Proto
{
    using System.IO;

    public class WingGetMsg_51_1
    {
        public ushort code;
        public byte id;

        public WingGetMsg_51_1()
        {
        }

        public static int getCode()
        {
            // WingInfoMsg_51_1 returns the same value.
            return 0x3301;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.id = proto_util.readUByte(msdata);
        }
    }
}

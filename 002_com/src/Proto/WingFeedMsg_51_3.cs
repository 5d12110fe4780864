/*
 * Decodes message 0x3303 (51 and 3), a lone ushort code.
 */
namespace Proto
{
    using System.IO;

    public class WingFeedMsg_51_3
    {
        public ushort code;

        public WingFeedMsg_51_3()
        {
        }

        public static int getCode()
        {
            return 0x3303;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
        }
    }
}

/*
 * Decodes message 0x3302 (51 and 2): a bool isSucc read by readBool, then a ushort code.
 */
namespace Proto
{
    using System.IO;

    public class WingFeedMsg_51_2
    {
        public bool isSucc;
        public ushort code;

        public WingFeedMsg_51_2()
        {
        }

        public static int getCode()
        {
            return 0x3302;
        }

        public void read(MemoryStream msdata)
        {
            this.isSucc = proto_util.readBool(msdata);
            this.code = proto_util.readUShort(msdata);
        }
    }
}

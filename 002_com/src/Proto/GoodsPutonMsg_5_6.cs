/*
 * Decodes message 0x506 (5 and 6), whose whole payload is one ushort code.
 */
namespace Proto
{
    using System.IO;

    public class GoodsPutonMsg_5_6
    {
        public ushort code;

        public GoodsPutonMsg_5_6()
        {
        }

        public static int getCode()
        {
            return 0x506;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
        }
    }
}

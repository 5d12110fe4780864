/*
 * Decodes message 0x507 (5 and 7); like the put-on message, its payload is a single ushort code.
 */
namespace Proto
{
    using System.IO;

    public class GoodsTakeoffMsg_5_7
    {
        public ushort code;

        public GoodsTakeoffMsg_5_7()
        {
        }

        public static int getCode()
        {
            return 0x507;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
        }
    }
}

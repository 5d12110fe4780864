/*
 * Decodes message 0x505 (5 and 5) with the same three leading fields as the use messages (code, id
 * and restCount), but with no reward list after them.
 */
namespace Proto
{
    using System.IO;

    public class GoodsSaleMsg_5_5
    {
        public ushort code;
        public uint id;
        public ushort restCount;

        public GoodsSaleMsg_5_5()
        {
        }

        public static int getCode()
        {
            return 0x505;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.id = proto_util.readUInt(msdata);
            this.restCount = proto_util.readUShort(msdata);
        }
    }
}

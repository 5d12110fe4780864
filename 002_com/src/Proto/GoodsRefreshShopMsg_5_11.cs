/*
 * Decodes message 0x50b (5 and 11): a ushort code, then a one-byte type.
 */
namespace Proto
{
    using System.IO;

    public class GoodsRefreshShopMsg_5_11
    {
        public ushort code;
        public byte type;

        public GoodsRefreshShopMsg_5_11()
        {
        }

        public static int getCode()
        {
            return 0x50b;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.type = proto_util.readUByte(msdata);
        }
    }
}

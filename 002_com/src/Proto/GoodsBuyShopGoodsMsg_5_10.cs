/*
 * Decodes message 0x50a (5 and 10): a ushort code followed by two single bytes, type and pos, read
 * in that order from the stream.
 */
namespace Proto
{
    using System.IO;

    public class GoodsBuyShopGoodsMsg_5_10
    {
        public ushort code;
        public byte type;
        public byte pos;

        public GoodsBuyShopGoodsMsg_5_10()
        {
        }

        public static int getCode()
        {
            return 0x50a;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.type = proto_util.readUByte(msdata);
            this.pos = proto_util.readUByte(msdata);
        }
    }
}

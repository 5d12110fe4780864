/*
 * Decodes message 0x508 (5 and 8) with the same layout as the quick-buy message: ushort code, uint
 * goodsId, ushort num, each read at the stream's current position.
 */
namespace Proto
{
    using System.IO;

    public class GoodsCombineMsg_5_8
    {
        public ushort code;
        public uint goodsId;
        public ushort num;

        public GoodsCombineMsg_5_8()
        {
        }

        public static int getCode()
        {
            return 0x508;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.goodsId = proto_util.readUInt(msdata);
            this.num = proto_util.readUShort(msdata);
        }
    }
}

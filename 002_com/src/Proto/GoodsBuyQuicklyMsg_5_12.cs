/*
 * Decodes message 0x50c (5 and 12) from a stream as three values read in fixed order: a ushort
 * code, a uint goodsId and a ushort num.
 */
namespace Proto
{
    using System.IO;

    public class GoodsBuyQuicklyMsg_5_12
    {
        public ushort code;
        public uint goodsId;
        public ushort num;

        public GoodsBuyQuicklyMsg_5_12()
        {
        }

        public static int getCode()
        {
            return 0x50c;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.goodsId = proto_util.readUInt(msdata);
            this.num = proto_util.readUShort(msdata);
        }
    }
}

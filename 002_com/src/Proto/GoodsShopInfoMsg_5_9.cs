/*
 * Decodes message 0x509 (5 and 9) into shop state: four scalars read in order, then
 * PShopItem.readLoop fills items.
 */
using PCustomDataType;
using Proto;
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class GoodsShopInfoMsg_5_9
    {
        public byte type;
        public ushort refreshCount;
        public byte moneyType;
        public uint money;
        public List<PCustomDataType.PShopItem> items = new List<PShopItem>();

        public GoodsShopInfoMsg_5_9()
        {
        }

        public static int getCode()
        {
            return 0x509;
        }

        public void read(MemoryStream msdata)
        {
            // Widths go byte, ushort, byte, uint; swapping any two of these lines would shift
            // every later read.
            this.type = proto_util.readUByte(msdata);
            this.refreshCount = proto_util.readUShort(msdata);
            this.moneyType = proto_util.readUByte(msdata);
            this.money = proto_util.readUInt(msdata);
            PCustomDataType.PShopItem.readLoop(msdata, this.items);
        }
    }
}

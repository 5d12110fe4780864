/*
 * Decodes message 0x501 (5 and 1): a byte repos, then PGoods.readLoop fills goodsInfo with entries
 * decoded by the PGoods type.
 */
using PCustomDataType;
using Proto;
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class GoodsInfoMsg_5_1
    {
        public byte repos;
        public List<PCustomDataType.PGoods> goodsInfo = new List<PGoods>();

        public GoodsInfoMsg_5_1()
        {
        }

        public static int getCode()
        {
            return 0x501;
        }

        public void read(MemoryStream msdata)
        {
            this.repos = proto_util.readUByte(msdata);
            PCustomDataType.PGoods.readLoop(msdata, this.goodsInfo);
        }
    }
}

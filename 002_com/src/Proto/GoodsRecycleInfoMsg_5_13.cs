/*
 * Decodes message 0x50d (5 and 13): a uint price first, then PRecycleItem.readLoop fills list.
 */
using PCustomDataType;
using Proto;
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class GoodsRecycleInfoMsg_5_13
    {
        public uint price;
        public List<PCustomDataType.PRecycleItem> list = new List<PRecycleItem>();

        public GoodsRecycleInfoMsg_5_13()
        {
        }

        public static int getCode()
        {
            return 0x50d;
        }

        public void read(MemoryStream msdata)
        {
            this.price = proto_util.readUInt(msdata);
            // The list follows price on the wire, so it has to be read second.
            PCustomDataType.PRecycleItem.readLoop(msdata, this.list);
        }
    }
}

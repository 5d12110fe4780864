/*
 * Decodes message 0x504 (5 in the high byte, 4 in the low byte, matching the name) by reading
 * code, id and restCount in order, then filling rewardGoods through PKeyValue.readLoop.
 */
using PCustomDataType;
using Proto;
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class GoodsBatchUseMsg_5_4
    {
        public ushort code;
        public uint id;
        public ushort restCount;
        public List<PCustomDataType.PKeyValue> rewardGoods = new List<PKeyValue>();

        public GoodsBatchUseMsg_5_4()
        {
        }

        public static int getCode()
        {
            return 0x504;
        }

        public void read(MemoryStream msdata)
        {
            this.code = proto_util.readUShort(msdata);
            this.id = proto_util.readUInt(msdata);
            this.restCount = proto_util.readUShort(msdata);
            // This stays after the scalars, since each read starts where the previous one stopped.
            PCustomDataType.PKeyValue.readLoop(msdata, this.rewardGoods);
        }
    }
}

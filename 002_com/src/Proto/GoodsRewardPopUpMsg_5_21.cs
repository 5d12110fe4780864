/*
 * Decodes message 0x515, whose low byte 0x15 is 21 as in the name: a ushort type, then
 * PKeyValue.readLoop fills reward.
 */
using PCustomDataType;
using Proto;
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class GoodsRewardPopUpMsg_5_21
    {
        public ushort type;
        public List<PCustomDataType.PKeyValue> reward = new List<PKeyValue>();

        public GoodsRewardPopUpMsg_5_21()
        {
        }

        public static int getCode()
        {
            return 0x515;
        }

        public void read(MemoryStream msdata)
        {
            this.type = proto_util.readUShort(msdata);
            PCustomDataType.PKeyValue.readLoop(msdata, this.reward);
        }
    }
}

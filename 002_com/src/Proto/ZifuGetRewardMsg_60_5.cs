/*
 * Decodes a two-byte code, two four-byte amounts (expReward, then goldReward) and then a PKeyValue
 * list read into goods. The list starts at byte ten of the body.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    public class ZifuGetRewardMsg_60_5
    {
        public ushort code;
        public uint expReward;
        public uint goldReward;
        public List<PKeyValue> goods = new List<PKeyValue>();

        public static int getCode()
        {
            return 15365;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            expReward = proto_util.readUInt(msdata);
            goldReward = proto_util.readUInt(msdata);
            PKeyValue.readLoop(msdata, goods);
        }
    }
}

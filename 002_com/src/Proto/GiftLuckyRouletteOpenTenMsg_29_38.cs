/*
 * Decodes a ushort code and then a goodsList of PKeyValue pairs. The layout matches
 * GiftFbShareMsg_29_37; only the code differs, 7462, which is 29 × 256 + 38.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    public class GiftLuckyRouletteOpenTenMsg_29_38
    {
        public ushort code;
        public List<PKeyValue> goodsList = new List<PKeyValue>();

        public static int getCode()
        {
            return 7462;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            PKeyValue.readLoop(msdata, goodsList);
        }
    }
}

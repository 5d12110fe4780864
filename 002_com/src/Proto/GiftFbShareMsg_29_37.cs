/*
 * Decodes a ushort code and then a goodsList of PKeyValue pairs, in that order. getCode gives
 * 7461, which is 29 × 256 + 37.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    public class GiftFbShareMsg_29_37
    {
        public ushort code;
        public List<PKeyValue> goodsList = new List<PKeyValue>();

        public static int getCode()
        {
            return 7461;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            PKeyValue.readLoop(msdata, goodsList);
        }
    }
}

/*
 * Decodes one result byte, then a list of PKeyValue pairs read by PKeyValue.readLoop into reward,
 * which starts empty.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    public class ZifuAttackResultMsg_60_11
    {
        public byte result;
        public List<PKeyValue> reward = new List<PKeyValue>();

        public static int getCode()
        {
            return 15371;
        }

        public void read(MemoryStream msdata)
        {
            result = proto_util.readUByte(msdata);
            PKeyValue.readLoop(msdata, reward);
        }
    }
}

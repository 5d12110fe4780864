/*
 * Decodes a two-byte code, then a count-prefixed list of two-byte ids; a zero count leaves id
 * empty after the first four bytes.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class PvpLdGetRewardMsg_59_12
    {
        public ushort code;
        public List<ushort> id = new List<ushort>();

        public static int getCode()
        {
            return 15116;
        }

        public void read(MemoryStream msdata)
        {
            code = proto_util.readUShort(msdata);
            proto_util.readLoopUShort(msdata, id);
        }
    }
}

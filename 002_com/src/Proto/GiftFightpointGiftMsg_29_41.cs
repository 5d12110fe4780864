/*
 * Decodes a message that is only a list of uint values, read into list by proto_util.readLoopUInt.
 * The code 7465 is 29 × 256 + 41.
 */
using System.Collections.Generic;
using System.IO;

namespace Proto
{
    public class GiftFightpointGiftMsg_29_41
    {
        public List<uint> list = new List<uint>();

        public static int getCode()
        {
            return 7465;
        }

        public void read(MemoryStream msdata)
        {
            proto_util.readLoopUInt(msdata, list);
        }
    }
}

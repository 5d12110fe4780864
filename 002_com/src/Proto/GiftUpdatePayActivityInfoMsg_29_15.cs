/*
 * Decodes a body made only of a PPayActivityUpdate list, filled through
 * PPayActivityUpdate.readLoop. getCode gives 7439, which is 29 × 256 + 15.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    public class GiftUpdatePayActivityInfoMsg_29_15
    {
        public List<PPayActivityUpdate> info = new List<PPayActivityUpdate>();

        public static int getCode()
        {
            return 7439;
        }

        public void read(MemoryStream msdata)
        {
            PPayActivityUpdate.readLoop(msdata, info);
        }
    }
}

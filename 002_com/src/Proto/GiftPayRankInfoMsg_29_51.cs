/*
 * Decodes only a PPayRankActivity list, passed as list to PPayRankActivity.readLoop. getCode gives
 * 7475, which is 29 × 256 + 51.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    public class GiftPayRankInfoMsg_29_51
    {
        public List<PPayRankActivity> list = new List<PPayRankActivity>();

        public static int getCode()
        {
            return 7475;
        }

        public void read(MemoryStream msdata)
        {
            PPayRankActivity.readLoop(msdata, list);
        }
    }
}

/*
 * Decodes only a PPayActivityInfo list, read into info by PPayActivityInfo.readLoop. getCode
 * returns 7438, which equals 29 × 256 + 14.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    public class GiftPayActivityInfoMsg_29_14
    {
        public List<PPayActivityInfo> info = new List<PPayActivityInfo>();

        public static int getCode()
        {
            return 7438;
        }

        public void read(MemoryStream msdata)
        {
            PPayActivityInfo.readLoop(msdata, info);
        }
    }
}

/*
 * Decodes only a PSuperGift list, read into info by PSuperGift.readLoop. getCode returns 7454,
 * which is 29 × 256 + 30.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    public class GiftSuperGiftInfoMsg_29_30
    {
        public List<PSuperGift> info = new List<PSuperGift>();

        public static int getCode()
        {
            return 7454;
        }

        public void read(MemoryStream msdata)
        {
            PSuperGift.readLoop(msdata, info);
        }
    }
}

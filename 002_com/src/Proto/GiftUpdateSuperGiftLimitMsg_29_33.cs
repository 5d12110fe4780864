/*
 * Decodes only a PSuperGiftLimit list, passed as data to PSuperGiftLimit.readLoop. getCode gives
 * 7457, which is 29 × 256 + 33.
 */
using System.Collections.Generic;
using System.IO;
using PCustomDataType;

namespace Proto
{
    public class GiftUpdateSuperGiftLimitMsg_29_33
    {
        public List<PSuperGiftLimit> data = new List<PSuperGiftLimit>();

        public static int getCode()
        {
            return 7457;
        }

        public void read(MemoryStream msdata)
        {
            PSuperGiftLimit.readLoop(msdata, data);
        }
    }
}

/*
 * Holds one message whose entire body is passed to PWeixinGift.read, which fills the info object
 * created along with the instance.
 */
using System.IO;
using PCustomDataType;

namespace Proto
{
    public class GiftWeixinGiftMsg_29_17
    {
        public PWeixinGift info = new PWeixinGift();

        public static int getCode()
        {
            return 7441;
        }

        public void read(MemoryStream msdata)
        {
            info.read(msdata);
        }
    }
}

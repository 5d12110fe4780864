/*
 * Decodes message 0x2d20, which is 45 in the high byte and 32 in the low byte, as one string
 * orderId.
 */
namespace Proto
{
    using System.IO;

    public class PayTlSuccessOrderMsg_45_32
    {
        public string orderId = string.Empty;

        public PayTlSuccessOrderMsg_45_32()
        {
        }

        public static int getCode()
        {
            return 0x2d20;
        }

        public void read(MemoryStream msdata)
        {
            this.orderId = proto_util.readString(msdata);
        }
    }
}

/*
 * Decodes message 0x2d07 (45 and 7), whose payload is one string read into order.
 */
namespace Proto
{
    using System.IO;

    public class PayTwPayOrderMsg_45_7
    {
        /// <summary>
        /// Starts as string.Empty, so it is non-null before read runs.
        /// </summary>
        public string order = string.Empty;

        public PayTwPayOrderMsg_45_7()
        {
        }

        public static int getCode()
        {
            return 0x2d07;
        }

        public void read(MemoryStream msdata)
        {
            this.order = proto_util.readString(msdata);
        }
    }
}

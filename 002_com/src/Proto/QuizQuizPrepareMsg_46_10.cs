/*
 * Decodes message 0x2e0a (46 and 10), a single byte remainTime.
 */
namespace Proto
{
    using System.IO;

    public class QuizQuizPrepareMsg_46_10
    {
        /// <summary>
        /// Being a byte, it holds 0 to 255.
        /// </summary>
        public byte remainTime;

        public QuizQuizPrepareMsg_46_10()
        {
        }

        public static int getCode()
        {
            return 0x2e0a;
        }

        public void read(MemoryStream msdata)
        {
            this.remainTime = proto_util.readUByte(msdata);
        }
    }
}

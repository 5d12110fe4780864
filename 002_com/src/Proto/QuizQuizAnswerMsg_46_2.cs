/*
 * Decodes message 0x2e02 (46 and 2): a bool result read by proto_util.readBool, then a uint gold.
 */
namespace Proto
{
    using System.IO;

    public class QuizQuizAnswerMsg_46_2
    {
        public bool result;
        public uint gold;

        public QuizQuizAnswerMsg_46_2()
        {
        }

        public static int getCode()
        {
            return 0x2e02;
        }

        public void read(MemoryStream msdata)
        {
            this.result = proto_util.readBool(msdata);
            this.gold = proto_util.readUInt(msdata);
        }
    }
}

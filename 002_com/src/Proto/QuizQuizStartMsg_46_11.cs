/*
 * Decodes message 0x2e0b (46 and 11), holding a single remainTime.
 */
namespace Proto
{
    using System.IO;

    public class QuizQuizStartMsg_46_11
    {
        /// <summary>
        /// Unlike the byte in the prepare message, this remainTime is a ushort, so it is read with
        /// readUShort.
        /// </summary>
        public ushort remainTime;

        public QuizQuizStartMsg_46_11()
        {
        }

        public static int getCode()
        {
            return 0x2e0b;
        }

        public void read(MemoryStream msdata)
        {
            this.remainTime = proto_util.readUShort(msdata);
        }
    }
}

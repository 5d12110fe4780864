/*
 * Decodes message 0x2e03 (46 and 3): a byte bingoNum, then a uint gold.
 */
namespace Proto
{
    using System.IO;

    public class QuizQuizResultMsg_46_3
    {
        public byte bingoNum;
        public uint gold;

        public QuizQuizResultMsg_46_3()
        {
        }

        public static int getCode()
        {
            return 0x2e03;
        }

        public void read(MemoryStream msdata)
        {
            this.bingoNum = proto_util.readUByte(msdata);
            this.gold = proto_util.readUInt(msdata);
        }
    }
}

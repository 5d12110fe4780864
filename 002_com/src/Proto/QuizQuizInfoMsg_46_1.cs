/*
 * Decodes message 0x2e01 (46 and 1) as a byte index, a ushort id and a byte remainTime, in that
 * order.
 */
namespace Proto
{
    using System.IO;

    public class QuizQuizInfoMsg_46_1
    {
        public byte index;
        public ushort id;
        public byte remainTime;

        public QuizQuizInfoMsg_46_1()
        {
        }

        public static int getCode()
        {
            return 0x2e01;
        }

        public void read(MemoryStream msdata)
        {
            this.index = proto_util.readUByte(msdata);
            this.id = proto_util.readUShort(msdata);
            this.remainTime = proto_util.readUByte(msdata);
        }
    }
}

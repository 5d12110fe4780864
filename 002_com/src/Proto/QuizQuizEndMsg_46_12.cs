/*
 * Stands for message 0x2e0c (46 and 12), which has no fields; read leaves the stream untouched.
 */
namespace Proto
{
    using System.IO;

    public class QuizQuizEndMsg_46_12
    {
        public QuizQuizEndMsg_46_12()
        {
        }

        public static int getCode()
        {
            return 0x2e0c;
        }

        public void read(MemoryStream msdata)
        {
        }
    }
}

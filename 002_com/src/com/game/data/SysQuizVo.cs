/*
 * Quiz row: a question, two answer strings and a bingo int.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysQuizVo
    {
        public uint unikey;
        public int id;
        public string question;
        public string answer_1;
        public string answer_2;
        public int bingo;
    }
}

/*
 * Mount star row: id, level, pro, a goods int array, grade, and plus and plus_every ints.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysMountStar
    {
        public uint unikey;
        public int id;
        public int lvl;
        public int pro;
        public int[] goods;
        public int grade;
        public int plus;
        public int plus_every;
    }
}

/*
 * Purify row per star: chance, a goods uint array, and effect and gold ints.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysPurify
    {
        public uint unikey;
        public int star;
        public int chance;
        public uint[] goods_re;
        public int effect;
        public int gold;
    }
}

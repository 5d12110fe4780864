/*
 * Maps a power level to an exp int.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysPowerGrowUp
    {
        public uint unikey;
        public int level;
        public int exp;
    }
}

/*
 * Maps a trump level to an exp int.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysTrumpGropUp
    {
        public uint unikey;
        public int level;
        public int exp;
    }
}

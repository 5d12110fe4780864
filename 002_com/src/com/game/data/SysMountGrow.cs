/*
 * Maps a mount level to an exp int.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysMountGrow
    {
        public uint unikey;
        public int level;
        public int exp;
    }
}

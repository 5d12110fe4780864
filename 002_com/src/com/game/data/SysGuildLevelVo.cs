/*
 * Maps a guild level to its need_exp value as a plain int.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysGuildLevelVo
    {
        public uint unikey;
        public int level;
        public int need_exp;
    }
}

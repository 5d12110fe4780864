/*
 * Guild boss row: boss and map ids, an active value, and a reward string for display.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysGuildBossVo
    {
        public uint unikey;
        public int id;
        public int boss;
        public int map;
        public int active_value;
        public string show_reward;
    }
}

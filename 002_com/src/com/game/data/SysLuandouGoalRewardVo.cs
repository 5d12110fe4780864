/*
 * Luandou goal reward row: an id and its reward as one string.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysLuandouGoalRewardVo
    {
        public uint unikey;
        public int id;
        public string reward;
    }
}

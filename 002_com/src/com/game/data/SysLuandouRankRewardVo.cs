/*
 * Luandou rank reward row: id, description text and a goods reward string.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysLuandouRankRewardVo
    {
        public uint unikey;
        public int id;
        public string desc;
        public string goods_reward;
    }
}

/*
 * Top fight reward row: a gold int, description text and a goods reward string.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysTopFightRewardVo
    {
        public uint unikey;
        public int id;
        public int gold_reward;
        public string desc;
        public string goods_reward;
    }
}

/*
 * Guild boss reward row keyed by id, holding one reward string per element: gold, wood, water,
 * fire and earth.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysGuildBossRewardVo
    {
        public uint unikey;
        public int id;
        public string gold_reward;
        public string wood_reward;
        public string water_reward;
        public string fire_reward;
        public string earth_reward;
    }
}

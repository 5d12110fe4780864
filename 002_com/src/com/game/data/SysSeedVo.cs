/*
 * Seed row: name, level, normal and rate gains, experience reward and time to mature.
 */
namespace com.game.data
{
    public class SysSeedVo
    {
        public uint unikey;
        public int id;
        public string name;
        public string desc;
        public int lvl;
        public string normal_gains;
        public string rate_gains;
        public int exp_reward;
        public int mature_time;
    }
}

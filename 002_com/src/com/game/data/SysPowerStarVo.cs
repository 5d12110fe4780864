/*
 * Power star row: type, rate, name, info, a resource id, and cost, reward and description strings.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysPowerStarVo
    {
        public uint unikey;
        public int id;
        public int type;
        public int rate;
        public string name;
        public string info;
        public int res;
        public string cost;
        public string reward;
        public string desc;
    }
}

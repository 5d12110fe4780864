/*
 * Power suit row: name, group and effect strings and a fight point int.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysPowerSuit
    {
        public uint unikey;
        public int id;
        public string name;
        public string group;
        public string effect;
        public int fight_point;
    }
}

/*
 * Exploration entry with its own ID beside unikey, plus type and star, name, description, map and
 * resource ids, and a reward display string.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysExploration
    {
        public uint unikey;
        public int type;
        public int star;
        public int ID;
        public string name;
        public string desc;
        public int map_id;
        public int res_id;
        public string reward_show;
    }
}

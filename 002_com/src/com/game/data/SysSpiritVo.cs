/*
 * Spirit row: level and step with their names, an att_name int, next, spirit points, a needed-item
 * string, required level and an attribute string.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysSpiritVo
    {
        public uint unikey;
        public int id;
        public int level;
        public string level_name;
        public int step;
        public string step_name;
        public int att_name;
        public int next;
        public int spirit_point;
        public string need_item;
        public int lvl_need;
        public string attr;
    }
}

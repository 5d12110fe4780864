/*
 * Guild list row: type, reorder, name, icon and description, with level and time held as strings,
 * and a direction int.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysGuildListVo
    {
        public uint unikey;
        public int id;
        public int type;
        public int reorder;
        public string name;
        public int icon;
        public string desc;
        public string lvl;
        public string time;
        public int direction;
    }
}

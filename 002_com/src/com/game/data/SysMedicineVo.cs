/*
 * Medicine row: name, icon id, a silver int and a required level.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysMedicineVo
    {
        public uint unikey;
        public string name;
        public int icon;
        public int silver;
        public int need_lvl;
    }
}

/*
 * Medicine growth row: an exp int and seven stat strings, att, def, hp_full, hit, dodge, crit and
 * flex.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysMedicineGrowUpVo
    {
        public uint unikey;
        public int exp;
        public string att;
        public string def;
        public string hp_full;
        public string hit;
        public string dodge;
        public string crit;
        public string flex;
    }
}

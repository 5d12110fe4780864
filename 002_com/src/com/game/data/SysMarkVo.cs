/*
 * Mark row keyed by id: attribute id, name, a value string, level limit, quality and power.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysMarkVo
    {
        public uint unikey;
        public int id;
        public int attr;
        public string name;
        public string value;
        public int lvl_limit;
        public int quality;
        public int power;
    }
}

/*
 * Trump mark row: attribute, name, value string, level limit, quality and power, the same fields
 * as SysMarkVo.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysTrumpMarkVo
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

/*
 * Strengthen row per level: silver and solid as strings and success as an int.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysStrenthVo
    {
        public uint unikey;
        public int strenlvl;
        public string silver;
        public string solid;
        public int success;
    }
}

/*
 * Holds one digger table row: a numeric key, type and level, with map, reward, rumor and show kept
 * as raw strings.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysDiggerVo
    {
        public uint unikey;
        public int type;
        public int lvl;
        public string map;
        public string reward;
        public string rumor;
        public string show;
    }
}

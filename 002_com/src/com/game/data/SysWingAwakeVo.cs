/*
 * Wing awake row: level, pro, a goods string, a wing int and an attribute string.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysWingAwakeVo
    {
        public uint unikey;
        public int id;
        public int lvl;
        public int pro;
        public string goods;
        public int wing;
        public string att;
    }
}

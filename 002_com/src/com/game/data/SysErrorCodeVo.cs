/*
 * Pairs a numeric error id with its description text.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysErrorCodeVo
    {
        public uint unikey;
        public int id;
        public string desc;
    }
}

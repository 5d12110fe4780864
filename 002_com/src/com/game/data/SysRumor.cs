/*
 * Rumor row: id, type and a format string.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysRumor
    {
        public uint unikey;
        public int id;
        public int type;
        public string format;
    }
}

/*
 * Refinery row: attribute and star ints with a value int.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysRefineryVo
    {
        public uint unikey;
        public int attr;
        public int star;
        public int value;
    }
}

/*
 * Guard row: model, print and effect resource ints, level and previous, attribute strings for the
 * base and equipped state, and price and height ints.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysGuardVo
    {
        public uint unikey;
        public int id;
        public string name;
        public int model;
        public int print;
        public int effect;
        public int lvl;
        public int previous;
        public string attr;
        public string equiped_attr;
        public int price;
        public int height;
    }
}

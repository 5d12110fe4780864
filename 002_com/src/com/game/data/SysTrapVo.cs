/*
 * Trap row: type and subtype, delay, interval and range ints, a data string, resource and print
 * ids, and recycle and show_name flags.
 */
using System;
using com.game.utils;


namespace com.game.data
{
    public class SysTrapVo
    {
        public uint unikey;
        public int id;
        public string name;
        public int type;
        public int subType;
        public int delay;
        public int interval;
        public int range;
        public string data;
        public int res;
        /// <summary>
        /// UInt32 is the same type as uint, and both bools below default to false when unset.
        /// </summary>
        public UInt32 print;
        public bool recycle;
        public bool show_name;
    }
}

/*
 * Serializable online box row: an id with gold and time ints, both zero when unset.
 */
using System;
using com.game.utils;


namespace com.game.data
{
    using System;

    [Serializable]
    public class SysOnlineBoxOpen
    {
        public uint unikey;
        public int id;
        public int gold;
        public int time;
    }
}

/*
 * Serializable medal row: name, image id, an attribute string, and reputation and gold ints.
 */
using System;
using com.game.utils;


namespace com.game.data
{
    [Serializable]
    public class SysMedalVo
    {
        public uint unikey;
        public int id;
        public string name;
        public int image;
        public string attrs;
        public int repu;
        public int gold;
    }
}

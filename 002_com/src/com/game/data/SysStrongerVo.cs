/*
 * Stronger guide row keyed by id: name, plus level, number, icon and star ints.
 */
using UnityEngine;
using com.game.utils;

namespace com.game.data
{
    public class SysStrongerVo
    {
        public uint unikey;
        public int id;
        public string name;
        public int lvl;
        public int number;
        public int icon;
        public int star;
    }
}

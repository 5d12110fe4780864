/*
 * Serializable hole-opening row: hole number, rate, item used, needed level and cost, all ints.
 */
using UnityEngine;
using com.game.utils;
using System;

namespace com.game.data
{
    [Serializable]
    public class SysOpenHoleVo
    {
        public uint unikey;
        public int hole;
        public int rate;
        public int use_item;
        public int need_lvl;
        public int cost;
    }
}

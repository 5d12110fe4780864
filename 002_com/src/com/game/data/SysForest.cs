/*
 * Serializable forest row: type, description, icon id, and ints for pro, repu, gold and time, all
 * zero until assigned.
 */
using UnityEngine;
using com.game.utils;
using System;

namespace com.game.data
{
    [Serializable]
    public class SysForest
    {
        public uint unikey;
        public int type;
        public string desc;
        public int icon;
        public int pro;
        public int repu;
        public int gold;
        public int time;
    }
}

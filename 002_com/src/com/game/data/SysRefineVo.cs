/*
 * Serializable refine row with exactly the fields of SysRefine: level, value, fake_pro, money and
 * a goods string.
 */
using UnityEngine;
using System;
using com.game.utils;

namespace com.game.data
{
    [Serializable]
    public class SysRefineVo 
    {
        public uint unikey;
        public int lvl;
        public int value;
        public int fake_pro;
        public int money;
        public string goods;
    }
}

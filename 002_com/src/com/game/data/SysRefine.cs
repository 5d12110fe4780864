/*
 * Serializable refine row: level, value, fake_pro, money and a goods string, the same fields as
 * SysRefineVo.
 */
using UnityEngine;
using System;
using com.game.utils;

namespace com.game.data
{
    [Serializable]
    public class SysRefine
    {
        public uint unikey;
        public int lvl;
        public int value;
        public int fake_pro;
        public int money;
        public string goods;
    }
}

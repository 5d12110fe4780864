/*
 * Serializable wand row per level: a wand count int and a prize string.
 */
using UnityEngine;
using com.game.utils;
using System;

namespace com.game.data
{
    [Serializable]
    public class SysWandVo
    {
        public uint unikey;
        public int lvl;
        public int wand_count;
        public string prize;
    }
}

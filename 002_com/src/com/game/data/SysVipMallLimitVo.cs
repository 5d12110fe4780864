/*
 * Serializable VIP mall limit row: three position strings and an alternate string.
 */
using UnityEngine;
using System;


namespace com.game.data
{
    [Serializable]
    public class SysVipMallLimitVo
    {
        public uint unikey;
        public string pos1;
        public string pos2;
        public string pos3;
        public string alternate;
    }
}

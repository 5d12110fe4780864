/*
 * Serializable monster AI row with id, walk time and attack time ints.
 */
using UnityEngine;
using System;

namespace com.game.data
{
    [Serializable]
    public  class SysMonsterAi
    {
        public uint unikey;

        public int id;

        public int walk_time;

        public int attack_time;
    }
}

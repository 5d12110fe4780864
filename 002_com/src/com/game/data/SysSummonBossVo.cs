/*
 * Serializable summon boss row: monster and map ids, type, summon price, summon and first reward
 * strings, summon and live times, and a debris drop string.
 */
using UnityEngine;
using System;


namespace com.game.data
{
    [Serializable]
    public class SysSummonBossVo
    {
        public uint unikey;
        public int id;
        public string name;
        public int monster;
        public int map;
        public int type;
        public int summon_price;
        public string summon_reward;
        public string first_reward;
        public int summon_time;
        public int live_time;
        public string drop_debris;
    }
}

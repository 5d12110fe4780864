/*
 * Serializable mall item: order, name, description, goods string, money type and price, start and
 * end times, sale type, a limit string and an effect int.
 */
using UnityEngine;
using System;


namespace com.game.data
{
    [Serializable]
    public class SysMallVo
    {
        public uint unikey;
        public int id;
        public int order;
        public string name;
        public string desc;
        public string goods;
        public int money_type;
        public int price;
        /// <summary>
        /// Start and end times are strings, so any comparison against the clock depends on the
        /// caller parsing them.
        /// </summary>
        public string start_time;
        public string end_time;
        public int sale_type;
        public string limit;
        public int effect;
    }
}

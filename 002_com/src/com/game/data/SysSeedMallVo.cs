/*
 * Serializable seed mall row: type, name, money and price ints, buy_max and queue.
 */
using UnityEngine;
using System;
using com.game.utils;

namespace com.game.data
{
    [Serializable]
    public class SysSeedMallVo
    {
        public uint unikey;
        public int id;
        public int type;
        public string name;
        public int money;
        public int price;
        public int buy_max;
        public int queue;
    }
}

/*
 * Serializable dungeon help row: name, target text, a time int, three data strings, goods and help
 * text, and a dungeon type.
 */
using UnityEngine;
using System;


namespace com.game.data
{
    [Serializable]
    public class SysDungeonHelpVo
    {
        public uint unikey;
        public int id;
        public string name;
        public string target;
        public int time;
        public string data_1;
        public string data_2;
        public string data_3;
        public string goods;
        public string help;
        public int dun_type;
    }
}

/*
 * Wild boss row: type, map, name, hard, max harm, monster id, a time int array and a show_reward
 * uint array.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysWildBossVo
    {
        public uint unikey;
        public int id;
        public int type;
        public int map;
        public string name;
        public int hard;
        public int max_harm;
        public int monster;
        public int[] time;
        public uint[] show_reward;
    }
}

/*
 * Daily task row: kind, level and time limits, NPC and entrust settings, and reward indexes.
 */
namespace com.game.data
{
    public class SysDailyDescVo
    {
        public uint unikey;
        public int id;
        public int output;
        public int type;
        public int subtype;
        public string name;
        public int lvl;
        public int times_min;
        public int times_max;
        public int count_down;
        public string npc;
        public string entrust;
        public string desc;
        public int exp_index;
        public int silver_index;
        public string item_index;
        public int show_box;
        public int entrust_id;
    }
}

/*
 * Item row: names and icons, use and sale rules, colour, level, stacking, time limit, value and attribute strings, composite formula and feed experience.
 */
namespace com.game.data
{
    public class SysItemVo
    {
        public uint unikey;
        public int id;
        public string name;
        public string desc;
        public int icon;
        public int big_icon;
        public int down_icon;
        public string use_tips;
        public string source;
        public int type;
        public int subtype;
        public int color;
        public int lvl;
        public int vip;
        public string need_goods;
        public bool can_use;
        public int direction;
        public string type_tips;
        public int job;
        public int max_stack;
        public int price;
        public bool can_sell;
        public bool sell_prompt;
        public bool can_drop;
        public bool destruct_prompt;
        public int time_type;
        public int time;
        public string value;
        public string attr;
        public int goods_price;
        public int cost;
        public string display;
        public string formula;
        public string other;
        public int feed_exp;
        public bool can_market;
    }
}

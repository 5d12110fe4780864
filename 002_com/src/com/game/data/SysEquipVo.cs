/*
 * Equipment row: names and icons, sale and drop rules, job, position, strengthening, attribute strings per element, suit, colour and sources.
 */
namespace com.game.data
{
    /// <summary>
    /// The class has only public fields and no behaviour. An unset value stays at its default (0,
    /// false or null), so string fields need a null check before use.
    /// </summary>
    public class SysEquipVo
    {
        public uint unikey;
        public int id;
        public string name;
        public int icon;
        public int down_icon;
        public string desc;
        public int type;
        public int subtype;
        public int shield_ratio;
        public bool can_sell;
        public bool sell_prompt;
        public int price;
        public bool can_drop;
        public bool destruct_prompt;
        public string use_tips;
        public int max_stack;
        public int job;
        /// <summary>
        /// Here lvl is a string, unlike the int lvl of SysItemVo, SysMapVo and SysMonsterVo.
        /// </summary>
        public string lvl;
        /// <summary>
        /// The same numbers name different slots in BagTypeEnum (7, 8, 9) and in EquipConst (7
        /// light weapon, 8 fashion). EquipConst's values are uint while pos is int.
        /// </summary>
        public int pos;
        public string gem_type;
        public int grade;
        public string material;
        public int max_stren;
        public string stren_type;
        /// <summary>
        /// The attribute values from here to def_earth are strings, not ints as in SysMonsterVo, so
        /// any arithmetic on them needs a conversion first.
        /// </summary>
        public string att;
        public string def;
        public string hp;
        public string hit;
        public string dodge;
        public string crit;
        public string flex;
        public string hurt_re;
        public string att_gold;
        public string att_wood;
        public string att_water;
        public string att_fire;
        public string att_earth;
        public string def_gold;
        public string def_wood;
        public string def_water;
        public string def_fire;
        public string def_earth;
        public int goods_price;
        public int resource_id;
        public int print;
        public string skin_effect;
        public int sex;
        public int suit_id;
        public int ava_book;
        public string display;
        public bool can_market;
        public int color;
        public int spend;
        public string source;
        public int sort;
    }
}

/*
 * Trump row: identity and display fields, soul, evolve and skill strings, and a block of stat
 * fields. Its id is uint while most other ids here are int, and the stats are strings rather than
 * numbers, so readers must parse them before doing any arithmetic.
 */
using com.game.utils;


namespace com.game.data
{
    public class SysTrumpVo
    {
        public uint unikey;
        public uint id;
        public int model;
        public int trump_res;
        public int is_action_replace;
        public string name;
        public int talent_skill;
        public int icon;
        public int title;
        public string desc;
        public string type_desc;
        public int soul_id;
        /// <summary>
        /// control is a bool and reads as false when the table leaves it unset.
        /// </summary>
        public bool control;
        public int born_star;
        public string compound_soul;
        public string resolve_soul;
        public string evolve;
        public string normal_skill;
        public int speed;
        /// <summary>
        /// Every stat from mp_full to def_earth is a string; elemental attack and defence each come
        /// in gold, wood, water, fire, earth order.
        /// </summary>
        public string mp_full;
        public string att;
        public string def;
        public string hp_full;
        public string hit;
        public string dodge;
        public string crit;
        public string flex;
        public string hurt_re;
        public string def_re;
        public string hurt;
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
        public string embed_item;
        public string advance;
        /// <summary>
        /// model_radio and show_angle are display ints, and aptitude is another unparsed string.
        /// </summary>
        public int model_radio;
        public int show_angle;
        public string aptitude;
    }
}

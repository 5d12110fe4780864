/*
 * Monster row: model and icon, level, kind, camp, attributes, AI and search ranges, skills, drops, birth and death show and speech.
 */
namespace com.game.data
{
    /// <summary>
    /// The class has only public fields. Unlike SysEquipVo, the attribute fields from att to
    /// def_earth are ints, so they need no conversion.
    /// </summary>
    public class SysMonsterVo
    {
        public uint unikey;
        public int id;
        public int res;
        public int print;
        public int weapon;
        public int is_action_replace;
        public int icon;
        public int lvl;
        public string name;
        public string desc;
        public int element;
        public int quality;
        public bool must_kill;
        public int type;
        public bool attack_long;
        public int damage_cal;
        public int camp;
        public int sex;
        /// <summary>
        /// ai_list is a string, while ai further down is an int; they are two separate fields.
        /// </summary>
        public string ai_list;
        public int att;
        public int def;
        public int hp;
        public int hit;
        public int dodge;
        public int crit;
        public int flex;
        public int hurt_re;
        public int att_gold;
        public int att_wood;
        public int att_water;
        public int att_fire;
        public int att_earth;
        public int def_gold;
        public int def_wood;
        public int def_water;
        public int def_fire;
        public int def_earth;
        public int def_re;
        public int hurt;
        public int stiff_opp;
        public int stiff_time;
        public int speed;
        public int angry_speed;
        public int angry_last;
        public bool active;
        public int searchLength;
        public int searchStop;
        public int attackAccuracy;
        public int attackMovePro;
        public int cruise_range;
        public int sight_range;
        public int track_range;
        public int ai;
        /// <summary>
        /// skill_ids is a single string, while SysSkillBaseVo.id is an int, so ids must be taken
        /// out of this string before they can be matched.
        /// </summary>
        public string skill_ids;
        public int unconvent_skill;
        public string drop;
        public string goods_normal;
        public int sound_dead;
        public int born_effect;
        public int born_show;
        public string shake_screen;
        public int born_type;
        public int death_type;
        public int born_show_time;
        public int hp_count;
        public int hurt_resist;
        /// <summary>
        /// The three speech fields are strings and are null when unset.
        /// </summary>
        public string idle_speak;
        public string fight_speak;
        public string death_speak;
        public int hurt_down_resist;
        public int Floating_Resist;
        public int move_ratio;
        /// <summary>
        /// buff_resist is a string, unlike the int resist fields such as hurt_resist and
        /// Floating_Resist.
        /// </summary>
        public string buff_resist;
        public int shield_def;
        public bool blood_effect;
        public string boom;
        public int model_radio;
    }
}

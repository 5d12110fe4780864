/*
 * Map row: resource, name, music, NPC and trap lists, type, level and entry rules, clear conditions, revive settings and positions.
 */
namespace com.game.data
{
    /// <summary>
    /// The class has only public fields. Unset ints are 0, bools false and strings null.
    /// </summary>
    public class SysMapVo
    {
        public uint unikey;
        public int id;
        public string resource;
        public string name;
        public string desc;
        public int fight_capacity;
        public int formula;
        public int elements_formula;
        public int monster_ai;
        public string bgMusic;
        public string bg_sound_effect;
        public int zoom;
        /// <summary>
        /// npcList and trapList each hold a whole list in a single string.
        /// </summary>
        public string npcList;
        public string trapList;
        public int type;
        public int subtype;
        public int lvl;
        /// <summary>
        /// pre_mapid is a string, but pre_taskid is an int, so the two prior conditions are stored
        /// in different forms.
        /// </summary>
        public string pre_mapid;
        public int pre_taskid;
        public int team_num_min;
        public int group;
        public int pk_mode;
        public bool need_synchronization;
        public bool skill_limited;
        public bool adapt;
        public string ai;
        public int withhold_vigour;
        public int vigour;
        public int enter_count;
        public string open_condition;
        public int duration;
        public int through_con;
        public string through_data;
        public string through_desc;
        public string evaluation;
        public string enter_condition;
        public int icon_id;
        public string scene_pos;
        /// <summary>
        /// can_revive is an int rather than a bool like can_ride and with_trump, so it can carry
        /// more than two values.
        /// </summary>
        public int can_revive;
        public string revive_cost;
        public int revive;
        public int pet_revive;
        public string embrave;
        public string trans_pos;
        public string world_trans_pos;
        public string monster_words;
        public bool with_trump;
        public string add_hp;
        public bool can_ride;
        public string memo;
    }
}

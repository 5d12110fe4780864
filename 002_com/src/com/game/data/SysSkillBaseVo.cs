/*
 * Skill row: name and icon, group, level, job, chain to other skills, targets and area, damage, cooldowns, warning, buffs and sounds.
 */
namespace com.game.data
{
    /// <summary>
    /// The class has only public fields. Its arrays default to null and must be checked before
    /// indexing.
    /// </summary>
    public class SysSkillBaseVo
    {
        public uint unikey;
        public int id;
        public string name;
        public string desc;
        public int icon;
        public int position;
        /// <summary>
        /// skill_group is a uint and is a separate field from the bool group further down.
        /// </summary>
        public uint skill_group;
        public int change_towards;
        public bool can_follow;
        public int color;
        public int lvl;
        public int job;
        public bool active;
        public int reset_skillid;
        /// <summary>
        /// pre, next and evolve are ints, the same type as id, and hold the chain to other skills.
        /// </summary>
        public int pre;
        public int next;
        public int evolve;
        public string evo_relation;
        public int point;
        public int beiley;
        public int skill_lvl;
        public int type;
        public int subtype;
        /// <summary>
        /// special_data is a ushort[], so each entry lies between 0 and 65535.
        /// </summary>
        public ushort[] special_data;
        public int damage_times;
        public int target_type;
        public bool group;
        public int target_dir;
        public int cover_width;
        public int cover_height;
        public int Floating_Value;
        public int stiff_pro;
        public int destroy_shield;
        public int back_dis;
        public int mon_spacing;
        public int target_num;
        public int need_type;
        public int need_value;
        public int att_type;
        public int key;
        public int value;
        public int data_per;
        public int blood_per;
        public int data_fixed;
        public int cd_public;
        public int cd;
        public bool need_slow_speed;
        public int warn_time;
        public bool can_break;
        public int warn_prolong_time;
        public int warn_eff;
        public int release_delay;
        public int spcID;
        /// <summary>
        /// spcArg and buff_id are int arrays that stay null when unset.
        /// </summary>
        public int[] spcArg;
        public int buff_condition;
        public int buff_target;
        public int[] buff_id;
        /// <summary>
        /// sound_id is jagged (uint[][]), so each inner array can differ in length. sound_hit is
        /// flat (uint[]).
        /// </summary>
        public uint[][] sound_id;
        public uint[] sound_hit;
        public int hit_type;
        public bool shake;
        public bool need_keep;
        public int scale;
        public int shield_ratio;
    }
}

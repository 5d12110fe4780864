/*
 * Task row: NPCs, trace and talk texts, type, requirements, chain to other tasks, icons and rewards.
 */
namespace com.game.data
{
    /// <summary>
    /// The class has only public fields. Unset uints and ints are 0, and strings are null.
    /// </summary>
    public class SysTask
    {
        public uint unikey;
        public int taskId;
        public string name;
        /// <summary>
        /// npcStart and npcEnd are uint, but npcMid is a string, so the middle NPCs are stored in a
        /// different form.
        /// </summary>
        public uint npcStart;
        public string npcMid;
        public uint npcEnd;
        public int order;
        public string trace_accept;
        public string trace_uncom;
        public string trace_com;
        public int type;
        public int subType;
        public string ins_req;
        public bool processShow;
        public string talk_accept;
        public string talk_com;
        public string talk_mid;
        /// <summary>
        /// pre_task and next_task are uint, unlike the int taskId of the tasks in the chain.
        /// </summary>
        public uint pre_task;
        public uint next_task;
        public uint give_goods;
        public string talk_uncom;
        /// <summary>
        /// level is a string, not an int like lvl in SysMapVo.
        /// </summary>
        public string level;
        public int accept_icon;
        public int uncom_icon;
        public int com_icon;
        public int times;
        public string kill_monster;
        public uint talk;
        public string req;
        public int exp;
        public int gold;
        public int diam;
        public int spirit;
        public int star;
        public bool ir_pro_limit;
        public string item_reward;
        public int guild_exp;
        public int guild_con;
        public int guild_mon_exp;
    }
}

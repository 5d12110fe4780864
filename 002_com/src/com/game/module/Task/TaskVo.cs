/*
 * Holds one task's server state and looks up its SysTask row by TaskId on every read of SysTaskVo,
 * so the row is never cached here. TaskIcon chooses the icon by the same rule
 * TaskUtil.GetTraceInfo uses to choose a trace.
 */
using com.game.data;
using com.game.manager;

namespace com.game.module.Task
{
    /// <summary>
    /// 一个任务：表数据 SysTask 与服务器给的状态、进度。
    /// </summary>
    public class TaskVo
    {
        public uint TaskId;
        public TaskStatu Statu;
        public bool CanCommit;
        public int Count;
        public int NpcTalkNum;

        public SysTask SysTaskVo
        {
            get { return BaseDataMgr.instance.GetDataById<SysTask>(TaskId); }
        }

        /// <summary>
        /// NPC 头顶的任务特效：未接、进行中、可交
        /// </summary>
        public int TaskIcon
        {
            get
            {
                SysTask vo = SysTaskVo;
                if (Statu == TaskStatu.StatuUnAccept)
                {
                    return vo.accept_icon;
                }
                return CanCommit || Statu == TaskStatu.StatuFinished ? vo.com_icon : vo.uncom_icon;
            }
        }
    }
}

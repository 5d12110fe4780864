/*
 * Static helpers that turn a TaskVo and its SysTask table row into what the task UI uses: the
 * trace string for the task's status, the description text, the guide trigger value and the NPC
 * named in a trace string. The helpers that read task.SysTaskVo expect that row to exist.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.u3d.bases.display;

namespace com.game.module.Task
{
    public class TaskUtil
    {
        /// <summary>
        /// 当前追踪：未接取 trace_accept，进行中 trace_uncom，可交/完成 trace_com；格式如 "n.地图.NPC"、"fb.x.副本"
        /// </summary>
        public static string GetTraceInfo(TaskVo task)
        {
            SysTask vo = task.SysTaskVo;
            if (task.Statu == TaskStatu.StatuUnAccept)
            {
                return vo.trace_accept;
            }
            // A task that can be handed in uses trace_com even while it is still accepted.
            // Otherwise only the finished status gives trace_com.
            return task.CanCommit || task.Statu == TaskStatu.StatuFinished ? vo.trace_com : vo.trace_uncom;
        }

        public static string GetTaskDescribe(TaskVo task)
        {
            SysTask vo = task.SysTaskVo;
            // The word key is "TaskUtil_" plus the status number, for example "TaskUtil_2" for a
            // task in progress. The task name is passed as {0}.
            string text = string.Format(LanguageManager.GetWord("TaskUtil_" + (int)task.Statu), vo.name);
            if (vo.processShow && task.Statu == TaskStatu.StatuAccepted)
            {
                // Progress such as "(3/10)" is added only for accepted tasks whose row sets
                // processShow.
                text += string.Format("({0}/{1})", task.Count, vo.times);
            }
            return text;
        }

        /// <summary>
        /// 任务编号 * 10 加上它，与引导的触发条件相比：1 未接，2 进行中，3 完成
        /// </summary>
        public static int GetTaskTriggerType(TaskVo task)
        {
            // For task 1001 in progress this returns 2, and the guide compares 1001 * 10 + 2 =
            // 10012.
            return (int)task.Statu;
        }

        /// <summary>
        /// 追踪串 "n.地图.NPC" 中的 NPC
        /// </summary>
        public static BaseDisplay GetTaskDisplay(string info)
        {
            string[] infos = info.Split('.');
            // The trace must have at least three parts. The third part is parsed as the NPC id,
            // and a non-numeric part makes uint.Parse throw.
            return AppMap.Instance.GetNpcDisplay(uint.Parse(infos[2]));
        }

        /// <summary>
        /// 当天第一个公会任务要先到公会 NPC 处接取
        /// </summary>
        public static bool IsTaskGuildFirst(TaskVo task)
        {
            return task.Statu == TaskStatu.StatuUnAccept && Singleton<TaskModel>.Instance.taskGuildCount == 0;
        }

        public static string GetTaskIsGuildFirst(TaskVo task)
        {
            return task.SysTaskVo.trace_accept;
        }
    }
}

/*
 * Holds at most one current main task and one current guild task, plus the number of guild tasks
 * done today. It also sends the task requests of module 30. Server lists pass through UpdateTasks,
 * which sorts each record into a slot by the type of its table row, refreshes the navigator's
 * texts and NPC effects, and then raises UPDATE_TASK. A commit that matches the current main task
 * raises UPDATE_AUTO_NAVIGATE. A commit that matches the current guild task adds one to the guild
 * count. TaskCopyMapId reads the main task's trace string to find a copy to enter.
 */
using System.Collections.Generic;
using System.IO;
using Assets.Scripts.com.game.module.Task;
using com.game.module.test;
using Proto;

namespace com.game.module.Task
{
    /// <summary>
    /// 任务数据(协议模块 30)：主线(type 1)与公会任务(type 2)；更新码 6 任务变化，7 交付后继续导航。
    /// </summary>
    public class TaskModel : BaseMode<TaskModel>
    {
        public const int TYPE_MAIN = 1;
        public const int TYPE_GUILD = 2;
        public readonly int UPDATE_TASK = 6;
        public readonly int UPDATE_AUTO_NAVIGATE = 7;

        public TaskVo _currentMainTaskVo;
        public TaskVo _currentGuildTaskVo;
        public uint taskGuildCount;

        public TaskVo CurrentMainTaskVo
        {
            get { return _currentMainTaskVo; }
        }

        public TaskVo CurrentGuildTaskVo
        {
            get { return _currentGuildTaskVo; }
        }

        public int GuildNeedLvl
        {
            // This is looked up from the open-level table on every read, with nothing kept in the
            // model.
            get { return OpenLevelLimitManager.GetOpenLevel(131); }
        }

        /// <summary>
        /// 主线追踪到副本("fb.x.副本")时的副本编号，否则 0
        /// </summary>
        public uint TaskCopyMapId
        {
            get
            {
                if (_currentMainTaskVo == null)
                {
                    return 0;
                }
                // The trace is split on '.': for "fb.x.12", infos[2] is "12" and the result is 12.
                // Any other first part, such as "n", gives 0. A trace shaped like "fb" must have
                // at least three parts.
                string[] infos = TaskUtil.GetTraceInfo(_currentMainTaskVo).Split('.');
                return infos[0] == "fb" ? uint.Parse(infos[2]) : 0;
            }
        }

        public void GetTaskInfo()
        {
            // The list request has an empty body. Its reply is handled by TaskControl.Fun_30_1,
            // which calls UpdateTasks.
            AppNet.gameNet.send(new MemoryStream(), 30, 1);
        }

        public void AcceptTask(uint taskId)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUInt(ms, taskId);
            AppNet.gameNet.send(ms, 30, 3);
        }

        public void CommitTask(uint taskId, int choice)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUInt(ms, taskId);
            // The choice is cast to a byte, so values above 255 wrap, for example 256 becomes 0.
            proto_util.writeUByte(ms, (byte)choice);
            AppNet.gameNet.send(ms, 30, 4);
        }

        public void UpdateTasks(List<TaskVo> tasks)
        {
            foreach (TaskVo vo in tasks)
            {
                // A record whose table row is missing gets type 0 and is skipped, and so are types
                // other than 1 and 2. Status 0 clears the slot and any other status replaces it.
                // If several records share a type, the last one wins.
                int type = vo.SysTaskVo == null ? 0 : vo.SysTaskVo.type;
                if (type == TYPE_MAIN)
                {
                    _currentMainTaskVo = vo.Statu == 0 ? null : vo;
                }
                else if (type == TYPE_GUILD)
                {
                    _currentGuildTaskVo = vo.Statu == 0 ? null : vo;
                }
            }
            // The navigator is refreshed after all records are applied, even when no record
            // matched. This happens before listeners receive UPDATE_TASK.
            TaskNavigator.Instance.updateNavigationText(_currentMainTaskVo);
            TaskNavigator.Instance.updateGuildText(_currentGuildTaskVo);
            TaskNavigator.Instance.UpdateNpcTaskEffect();
            DataUpdate(UPDATE_TASK);
        }

        public void TaskCommitted(uint taskId)
        {
            // Only the two current slots are compared, main first. An id that matches neither slot
            // is ignored.
            if (_currentMainTaskVo != null && _currentMainTaskVo.TaskId == taskId)
            {
                DataUpdate(UPDATE_AUTO_NAVIGATE);
            }
            else if (_currentGuildTaskVo != null && _currentGuildTaskVo.TaskId == taskId)
            {
                // A count above 0 makes TaskUtil.IsTaskGuildFirst false for any unaccepted guild
                // task after this.
                taskGuildCount++;
            }
        }
    }
}

/*
 * Reads the task messages of module 30 from the server and hands them to TaskModel. The list
 * message and the change message both use ReadTasks for their repeated task records. The list
 * message has one more byte after the records: the guild count. It is read after the list and
 * stored before UpdateTasks runs, so the count is already set when UpdateTasks refreshes the
 * navigator and notifies listeners. The accept and commit replies start with a status code, and a
 * nonzero code is shown as an error. Only a successful commit goes on to read the task id and
 * report it.
 */
using System.Collections.Generic;
using System.IO;
using com.game.module.test;
using com.game.Public.Message;
using com.net.interfaces;
using Proto;

namespace com.game.module.Task
{
    /// <summary>
    /// 任务消息(模块 30)：30_1 任务列表、30_2 任务变化、30_3 接取、30_4 交付。
    /// 任务记录：编号 u32、状态 u8(0 为移除)、可交 bool、进度 u16、对话序号 u8。
    /// </summary>
    public class TaskControl : BaseControl<TaskControl>
    {
        protected override void NetListener()
        {
            // Each string key sends one incoming message to its handler below. The handlers run
            // whenever the network layer delivers that message.
            AppNet.main.addCMD("7681", Fun_30_1);
            AppNet.main.addCMD("7682", Fun_30_2);
            AppNet.main.addCMD("7683", Fun_30_3);
            AppNet.main.addCMD("7684", Fun_30_4);
        }

        private static List<TaskVo> ReadTasks(MemoryStream ms)
        {
            List<TaskVo> list = new List<TaskVo>();
            // The record count is read as a short. A count of zero or less gives an empty list.
            // The fields of each record are read in wire order, so these reads must keep this
            // order.
            int count = proto_util.readShort(ms);
            for (int i = 0; i < count; i++)
            {
                TaskVo vo = new TaskVo();
                vo.TaskId = proto_util.readUInt(ms);
                vo.Statu = (TaskStatu)proto_util.readUByte(ms);
                vo.CanCommit = proto_util.readBool(ms);
                vo.Count = proto_util.readUShort(ms);
                vo.NpcTalkNum = proto_util.readUByte(ms);
                list.Add(vo);
            }
            return list;
        }

        /// <summary>
        /// 任务列表与今日已完成的公会任务数
        /// </summary>
        private void Fun_30_1(INetData data)
        {
            MemoryStream ms = data.GetMemoryStream();
            List<TaskVo> list = ReadTasks(ms);
            // This byte follows the last task record, so it can only be read after ReadTasks has
            // consumed the list.
            Singleton<TaskModel>.Instance.taskGuildCount = proto_util.readUByte(ms);
            Singleton<TaskModel>.Instance.UpdateTasks(list);
        }

        private void Fun_30_2(INetData data)
        {
            Singleton<TaskModel>.Instance.UpdateTasks(ReadTasks(data.GetMemoryStream()));
        }

        private void Fun_30_3(INetData data)
        {
            ushort code = proto_util.readUShort(data.GetMemoryStream());
            // The accept reply carries only a status code. On success this handler changes
            // nothing.
            if (code != 0)
            {
                ErrorCodeManager.ShowError(code);
            }
        }

        private void Fun_30_4(INetData data)
        {
            MemoryStream ms = data.GetMemoryStream();
            ushort code = proto_util.readUShort(ms);
            if (code != 0)
            {
                ErrorCodeManager.ShowError(code);
                // The task id follows the code only on success, so a failure returns before trying
                // to read it.
                return;
            }
            Singleton<TaskModel>.Instance.TaskCommitted(proto_util.readUInt(ms));
        }
    }
}

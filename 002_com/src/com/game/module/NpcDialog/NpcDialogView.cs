/*
 * The dialog of the NPC that the player reached (NpcDialogModel.CurrentNpcId): its name and its words, or,
 * when the main or the guild task leads to it, the task's words and its button: accept the task (30_3) or
 * hand it in (30_4). needAutoOpenFun, set by the guild task's navigation, presses that button on opening.
 */
using com.game.data;
using com.game.manager;
using com.game.module.Task;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.NpcDialog
{
    public class NpcDialogView : BaseView<NpcDialogView>
    {
        /// <summary>
        /// Read once per opening and cleared before the button is pressed, so only the next opening
        /// presses it.
        /// </summary>
        public static bool needAutoOpenFun;

        private UILabel labName;
        private UILabel labTalk;
        private UILabel labTask;
        private Button btnTask;
        private TaskVo task;

        public override string url
        {
            get { return "UI/NpcDialog/NpcDialogView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        protected override void Init()
        {
            labName = FindInChild<UILabel>("name");
            labTalk = FindInChild<UILabel>("talk");
            btnTask = FindInChild<Button>("btn_task");
            labTask = FindInChild<UILabel>("btn_task/label");
            btnTask.onClick = OnTaskClick;
            FindInChild<Button>("btn_close").onClick = go => CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            uint npcId = Singleton<NpcDialogModel>.Instance.CurrentNpcId;
            SysNpcVo npc = BaseDataMgr.instance.GetNpcVoById(npcId);
            labName.text = npc != null ? npc.name : string.Empty;
            // The main task wins; the guild task is checked only when the main task does not lead
            // to this NPC.
            task = TaskOf(Singleton<TaskModel>.Instance.CurrentMainTaskVo, npcId) ?? TaskOf(Singleton<TaskModel>.Instance.CurrentGuildTaskVo, npcId);
            bool canCommit = task != null && (task.CanCommit || task.Statu == TaskStatu.StatuFinished);
            // The button stays hidden for an accepted task that cannot be handed in yet; the
            // dialog then shows only talk_uncom.
            btnTask.gameObject.SetActive(task != null && (task.Statu == TaskStatu.StatuUnAccept || canCommit));
            if (task == null)
            {
                labTalk.text = npc != null ? npc.fixspeak : string.Empty;
            }
            else if (task.Statu == TaskStatu.StatuUnAccept)
            {
                labTalk.text = task.SysTaskVo.talk_accept;
                labTask.text = LanguageManager.GetWord("NpcDialogView_100");
            }
            else
            {
                labTalk.text = canCommit ? task.SysTaskVo.talk_com : task.SysTaskVo.talk_uncom;
                labTask.text = LanguageManager.GetWord("NpcDialogView_200");
            }
            if (needAutoOpenFun)
            {
                needAutoOpenFun = false;
                // The flag is cleared even when the button is hidden and nothing is pressed.
                if (btnTask.gameObject.activeSelf)
                {
                    OnTaskClick(null);
                }
            }
        }

        /// <summary>The task if its trace ("n.map.npc", several split by ',') leads to the NPC.</summary>
        private static TaskVo TaskOf(TaskVo vo, uint npcId)
        {
            // No task, or no task config, means no match.
            if (vo == null || vo.SysTaskVo == null)
            {
                return null;
            }
            foreach (string info in TaskUtil.GetTraceInfo(vo).Split(','))
            {
                string[] infos = info.Split('.');
                // An entry needs at least three parts, the first being "n"; e.g. "n.1001.2005"
                // matches npcId 2005. The id is compared as text, so it must be written exactly as
                // uint.ToString gives it.
                if (infos.Length > 2 && infos[0] == "n" && infos[2] == npcId.ToString())
                {
                    return vo;
                }
            }
            return null;
        }

        private void OnTaskClick(GameObject go)
        {
            // task is set whenever this runs: the button is shown only for a task, and the
            // auto-press checks that the button is shown.
            if (task.Statu == TaskStatu.StatuUnAccept)
            {
                Singleton<TaskModel>.Instance.AcceptTask(task.TaskId);
            }
            else
            {
                Singleton<TaskModel>.Instance.CommitTask(task.TaskId, 0);
            }
            // The view closes right after the request is sent, without waiting for the reply.
            CloseView();
        }
    }
}

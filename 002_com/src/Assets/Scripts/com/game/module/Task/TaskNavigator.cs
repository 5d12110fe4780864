/*
 * Shows the current main task and guild task in the HUD navigation block and turns a click on
 * either into movement or a UI action. Init must run first: it binds the widgets, and each update
 * method returns early while the root object is still null. The click handlers read the task's
 * trace string. It is a dot-separated tag followed by values, such as "n.mapId.npcId" or
 * "fb.x.copyId". Depending on the tag, the handler walks the player to an NPC, enters a copy or
 * opens a panel. The NPC marker methods read the same trace strings to decide which NPC on the
 * current map carries the task icon.
 */
using com.game.module.test;
using System;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.module.Task;
using com.game.utils;
using UnityEngine;
using com.game.manager;
using com.game.module.Guide.GuideLogic;
using com.game.vo;
using com.game.module.Activity;
using com.game.module.NpcDialog;
using com.game.consts;
using com.game.module.Guide;
using com.game.data;
using Assets.Scripts.com.game.consts;
using Com.Game.Module.Chat;
using Com.Game.Module.Copy;
using com.u3d.bases.display;
using com.game;
using com.game.autoroad;
using com.game.module.map;
using com.game.module.Mall;

namespace Assets.Scripts.com.game.module.Task
{
    class TaskNavigator : Singleton<TaskNavigator>
    {
        /// <summary>
        /// Root of the navigation block, null until Init runs; updateNavigationText,
        /// updateGuildText, OpenView and CloseView all check it before touching any widget.
        /// </summary>
        GameObject taskGameObj;

        //主线
        private UILabel lblNavigationText;
        private Button btnTask;
        private String missContent;
        /// <summary>
        /// Pointer shown over the main task button; it is hidden only when a click handler reaches
        /// its end, not on the early-return paths.
        /// </summary>
        public GameObject taskGuide;

        //公会主线
        private Button btnGuildTask;
        private UILabel lblGuildTask;
        private UILabel lblGuildTitle;
        public GameObject taskGuildObj;


        public GameObject taskMainObj;
        private Vector3 taskMainPos;
        private Vector3 taskGuildPos;

        /// <summary>
        /// Time of the last accepted guild click, used by onNavigateGuildClicked to drop clicks
        /// that arrive less than 0.4 seconds apart.
        /// </summary>
        private float lastClickTime;

        /// <summary>
        /// Looks up every child widget by path under obj, so the prefab must contain taskMain and
        /// guildTask with these exact child names or the later lookups fail.
        /// </summary>
        public void Init(GameObject obj)
        {
            taskGameObj = obj;
            taskMainObj = NGUITools.FindChild(taskGameObj, "taskMain");
            lblNavigationText = NGUITools.FindInChild<UILabel>(taskGameObj, "taskMain/tips");
            lblNavigationText.text = string.Empty;
            btnTask = NGUITools.FindInChild<Button>(taskGameObj, "taskMain/btn_renwu");
            taskGuide = NGUITools.FindChild(taskGameObj, "taskMain/taskGuide");
            // The glow effect goes on the NGUI layer and the arrow on TopUI, so the arrow draws
            // above other UI while the effect stays with the normal widgets.
            NGUITools.SetLayer(NGUITools.FindChild(taskGuide, "GuideEffect"), LayerMask.NameToLayer("NGUI"));
            NGUITools.SetLayer(NGUITools.FindChild(taskGuide, "Arrow"), LayerMask.NameToLayer("TopUI"));

            // Button.onClick takes a one-argument GameObject handler, so the main button is bound
            // directly.
            btnTask.onClick = this.onNavigateClicked;

            taskGuildObj = NGUITools.FindChild(taskGameObj, "guildTask");
            btnGuildTask = NGUITools.FindInChild<Button>(taskGameObj, "guildTask/btn_guild");
            lblGuildTask = NGUITools.FindInChild<UILabel>(taskGameObj, "guildTask/guildTxt");
            lblGuildTask.text = LanguageManager.GetWord("TaskNavigator_400");
            lblGuildTitle = NGUITools.FindInChild<UILabel>(taskGameObj, "guildTask/guildTxt/tips");
            lblGuildTitle.text = LanguageManager.GetWord("TaskNavigator_500");
            btnGuildTask.onClick = this.onNavigateGuildClicked1;
            // The guild block starts hidden when the player is below the guild task level or
            // function 131 is closed; updateGuildText can show it again later.
            if (MeVo.instance.Level < TaskModel.Instance.GuildNeedLvl || !GameConfig.isFuncOpen(131))
            {
                taskGuildObj.SetActive(false);
            }

            taskMainPos = taskMainObj.transform.localPosition;
            taskGuildPos = taskGuildObj.transform.localPosition;
            // Task data is requested only after every widget reference is set.
            TaskModel.Instance.GetTaskInfo();
        }


        /// <summary>
        /// Hides the whole block on map types 7 and 8, hides only the main part when there is no
        /// task, and otherwise shows either a level-up prompt or the task description.
        /// </summary>
        public void updateNavigationText(TaskVo task)
        {
            if (taskGameObj == null)
            {
                return;
            }


            taskGameObj.SetActive(AppMap.Instance.mapParser.MapVo.type != 7 && AppMap.Instance.mapParser.MapVo.type != 8);

            if (task == null)
            {
                taskMainObj.SetActive(false);
                return;
            }
            taskMainObj.SetActive(true);
            if (lblNavigationText != null)
            {
                // The required level is the first integer parsed from SysTaskVo.level; the same
                // reading is used in onNavigateClicked, so the label and the click agree on
                // whether the task is blocked.
                int needLv = StringUtils.GetStringToInt(task.SysTaskVo.level)[0];
                if (needLv > MeVo.instance.Level)
                {
                    lblNavigationText.text = LanguageManager.GetWord("TaskNavigator_200");//请先提升等级，再来完成
                }
                else
                {
                    lblNavigationText.text = TaskUtil.GetTaskDescribe(task);
                }
            }
            else
            {
                // When the label is not bound, the description is kept in missContent instead.
                missContent = TaskUtil.GetTaskDescribe(task);
            }
        }

        public void OpenView()
        {
            if (taskGameObj != null)
            {
                // Reopens the block only off map types 7 and 8 and only while a main task exists;
                // otherwise it stays hidden.
                taskGameObj.SetActive((AppMap.Instance.mapParser.MapVo.type != 7 && AppMap.Instance.mapParser.MapVo.type != 8) && TaskModel.Instance._currentMainTaskVo != null);
            }
        }

        public void CloseView()
        {
            if (taskGameObj != null)
            {
                taskGameObj.SetActive(false);
            }
        }

        //主线任务
        public void onNavigateClicked(GameObject go)
        {
            // Blocks on level first by opening NeedLevelUpPanel with the required level, then acts
            // on the trace tag.
            TaskVo currentMainTaskVo = TaskModel.Instance.CurrentMainTaskVo;
            if (currentMainTaskVo == null)
            {
                return;
            }

            //判断是否可以进行任务
            int needLv = StringUtils.GetStringToInt(currentMainTaskVo.SysTaskVo.level)[0];
            if (needLv > MeVo.instance.Level)
            {
                NeedLevelUpPanel.Instance.ShowPanel(needLv);
                return;
            }
            String info = TaskUtil.GetTraceInfo(currentMainTaskVo);
            // For example, "n.10.3" splits into tag "n", map 10 and target 3; "fb.x.55" opens copy
            // 55 from the third part. Any other tag does nothing except hide the guide.
            string[] infos = info.Split('.');
            if (infos[0] == "n")
            {
                uint mapId = uint.Parse(infos[1]);
                if (mapId == AppMap.Instance.mapParser.MapId)
                {
                    //通过导航菜单, 开启任务;
                    MapMode.Instance.NeedGuideMainTask = false;
                    // On the same map, the target display is resolved from the full trace string,
                    // and the walk is skipped when it or its GameObject does not exist yet.
                    BaseDisplay obj = TaskUtil.GetTaskDisplay(info);
                    if (obj == null)
                    {
                        return;
                    }
                    //寻路移动
                    if (obj.GoBase == null)
                    {
                        return;
                    }
                    AutoRoad.intance.moveTo(obj);
                }
                else
                {
                    //寻路到临近其它地图
                    AutoRoad.intance.moveTo(new RunPathVo(mapId, 0f, 0f, infos[2], "n"), null);
                }
            }
            else if (infos[0] == "fb")
            {
                // Entering a copy sets NeedGuideMainTask, while walking on the same map clears it.
                MapMode.Instance.NeedGuideMainTask = true;
                uint copyID = uint.Parse(infos[2]);
                CopyControl.Instance.RunAndOpenCopy(copyID, false);
            }
            taskGuide.SetActive(false);
        }


        /** 设置npc任务效果 */
        public void SetNpcTaskEffect(BaseDisplay display)
        {
            if (display == null)
            {
                return;
            }
            if (display.GoBase == null)
            {
                return;
            }
            // Marks one newly shown NPC with the main task icon, but only when the trace tag is
            // "n", its map is the current map and its third part equals this NPC's id.
            TaskVo currentMainTaskVo = TaskModel.Instance.CurrentMainTaskVo;
            if (currentMainTaskVo == null)
            {
                return;
            }
            string info = TaskUtil.GetTraceInfo(currentMainTaskVo);
            string[] infos = info.Split('.');
            if (infos[0] == "n")
            {
                uint mapId = uint.Parse(infos[1]);
                if (mapId == AppMap.Instance.mapParser.MapId && display.GetVo().Id == uint.Parse(infos[2]))
                {
                    // AddMissingComponent reuses an existing TaskNpcEffect, so calling this again
                    // only updates the icon id.
                    TaskNpcEffect npcTaskEffect = NGUITools.AddMissingComponent<TaskNpcEffect>(display.GoBase);
                    npcTaskEffect.Display = display;
                    npcTaskEffect.EffectId = currentMainTaskVo.TaskIcon;
                }
            }
        }


        /// <summary>
        /// 刷新NPC任务状态
        /// </summary>
        public void UpdateNpcTaskEffect()
        {
            // Picks up to two NPCs on the current map from the main task's trace strings. The NPC
            // in acceptedNpcId loses its marker (EffectId 0), and the one in finishedNpcId gets
            // the task icon. Zero means no NPC.
            TaskVo taskVo = TaskModel.Instance.CurrentMainTaskVo;
            if (taskVo == null || taskVo.SysTaskVo == null)
            {
                return;
            }
            uint acceptedNpcId = 0;
            uint finishedNpcId = 0;

            switch (taskVo.Statu)
            {
                // A task not yet accepted puts its icon on the NPC named in trace_accept.
                case TaskStatu.StatuUnAccept:
                    {
                        string info = taskVo.SysTaskVo.trace_accept;
                        string[] infos = info.Split('.');
                        if (infos[0] == "n")
                        {
                            uint mapId = uint.Parse(infos[1]);
                            if (mapId == AppMap.Instance.mapParser.MapId)
                            {
                                finishedNpcId = uint.Parse(infos[2]);
                            }
                        }
                    }
                    break;
                case TaskStatu.StatuAccepted:
                    // When the task can be committed, the NPC in trace_uncom is cleared and the
                    // icon moves to the NPC in trace_com. When it cannot, only the trace_accept
                    // NPC is cleared.
                    if (taskVo.CanCommit)
                    {
                        string info = taskVo.SysTaskVo.trace_uncom;

                        string[] infos = info.Split('.');
                        if (infos[0] == "n")
                        {
                            uint mapId = uint.Parse(infos[1]);
                            if (mapId == AppMap.Instance.mapParser.MapId)
                            {
                                acceptedNpcId = uint.Parse(infos[2]);
                            }
                        }

                        info = taskVo.SysTaskVo.trace_com;
                        infos = info.Split('.');
                        if (infos[0] == "n")
                        {
                            uint mapId = uint.Parse(infos[1]);
                            if (mapId == AppMap.Instance.mapParser.MapId)
                            {
                                finishedNpcId = uint.Parse(infos[2]);
                            }
                        }

                        break;
                    }
                    else
                    {
                        string info = taskVo.SysTaskVo.trace_accept;
                        string[] infos = info.Split('.');
                        if (infos[0] == "n")
                        {
                            uint mapId = uint.Parse(infos[1]);
                            if (mapId == AppMap.Instance.mapParser.MapId)
                            {
                                acceptedNpcId = uint.Parse(infos[2]);
                            }
                        }
                        break;
                    }
                // A finished task clears the marker from the trace_com NPC and gives no NPC the
                // icon.
                case TaskStatu.StatuFinished:
                    {
                        string info = taskVo.SysTaskVo.trace_com;
                        string[] infos = info.Split('.');
                        if (infos[0] == "n")
                        {
                            uint mapId = uint.Parse(infos[1]);
                            if (mapId == AppMap.Instance.mapParser.MapId)
                            {
                                acceptedNpcId = uint.Parse(infos[2]);
                            }
                        }
                        break;
                    }
            }

            if (acceptedNpcId > 0)
            {
                BaseDisplay npcDisplay = AppMap.Instance.GetNpcDisplay(acceptedNpcId);
                if (npcDisplay != null && npcDisplay.GoBase != null)
                {
                    TaskNpcEffect npcTaskEffect = NGUITools.AddMissingComponent<TaskNpcEffect>(npcDisplay.GoBase);
                    npcTaskEffect.Display = npcDisplay;
                    npcTaskEffect.EffectId = 0;
                }
            }

            // This runs after the clearing step, so if both ids name the same NPC, the icon wins.
            if (finishedNpcId > 0)
            {
                BaseDisplay npcDisplay = AppMap.Instance.GetNpcDisplay(finishedNpcId);
                if (npcDisplay != null && npcDisplay.GoBase != null)
                {
                    TaskNpcEffect npcTaskEffect = NGUITools.AddMissingComponent<TaskNpcEffect>(npcDisplay.GoBase);
                    npcTaskEffect.Display = npcDisplay;
                    npcTaskEffect.EffectId = taskVo.TaskIcon;
                }
            }
        }

        //公会任务
        public void onNavigateGuildClicked1(GameObject go)
        {
            // Needed as a bridge: a method group with an optional second parameter cannot convert
            // to the one-argument onClick delegate.
            onNavigateGuildClicked(go);
        }

        /// <summary>
        ///  导航菜单点击
        /// </summary>
        /// <param name="go"></param>
        public void onNavigateGuildClicked(GameObject go, bool isAuto = false)
        {
            if (Time.time - lastClickTime < 0.4f)
            {
                return;
            }
            lastClickTime = Time.time;
            // A player with no guild is sent to UI guide 7 instead of the task.
            if (MeVo.instance.guildId == 0)
            {
                UIGuideConst.openByUIGuideID(7);
                return;
            }

            TaskVo currentGuildTask = TaskModel.Instance.CurrentGuildTaskVo;
            if (currentGuildTask == null)
            {
                return;
            }
            // A committable task is handed in at once, unless it is subtype 3 or 5; those still
            // navigate.
            if (currentGuildTask.CanCommit && currentGuildTask.SysTaskVo.subType != 3 && currentGuildTask.SysTaskVo.subType != 5)
            {
                TaskModel.Instance.CommitTask(currentGuildTask.TaskId, 0);
                return;
            }
            String info;

            // Picks which trace string to follow. A guild-first task uses its own string. Subtype
            // 5 picks the part for the current NPC talk count. Subtype 3 picks part 1 when
            // finished, part 0 when accepted, or the whole string before it is accepted. For
            // example, with "n.10.3,n.12.4" and NpcTalkNum 1, the handler follows "n.12.4".
            if (TaskUtil.IsTaskGuildFirst(currentGuildTask)) //是否优先完成, 如果是, 修改为第一公会任务.
            {
                info = TaskUtil.GetTaskIsGuildFirst(currentGuildTask);
            }
            else if (currentGuildTask.SysTaskVo.subType == 5)
            {
                info = TaskUtil.GetTraceInfo(currentGuildTask).Split(',')[currentGuildTask.NpcTalkNum];
            }
            else if (currentGuildTask.SysTaskVo.subType == 3)
            {
                if (currentGuildTask.Statu == TaskStatu.StatuFinished)
                {
                    info = TaskUtil.GetTraceInfo(currentGuildTask).Split(',')[1];

                }
                else if (currentGuildTask.Statu == TaskStatu.StatuAccepted)
                {
                    info = TaskUtil.GetTraceInfo(currentGuildTask).Split(',')[0];

                }
                else//未接取先接取
                {
                    info = TaskUtil.GetTraceInfo(currentGuildTask);
                }
            }
            else
            {
                info = TaskUtil.GetTraceInfo(currentGuildTask);
            }


            string[] infos = info.Split('.');
            switch (infos[0])
            {
                // "tb" is handled exactly like "n".
                case "tb":
                case "n":
                    uint mapId = uint.Parse(infos[1]);
                    if (mapId == AppMap.Instance.mapParser.MapId)
                    {
                        //通过导航菜单, 开启任务;
                        MapMode.Instance.NeedGuideMainTask = false;
                        BaseDisplay obj = TaskUtil.GetTaskDisplay(info);
                        if (obj == null)
                        {
                            return;
                        }
                        //寻路移动
                        if (obj.GoBase == null)
                        {
                            return;
                        }
                        AutoRoad.intance.moveTo(obj);
                    }
                    else
                    {
                        //寻路到临近其它地图
                        AutoRoad.intance.moveTo(new RunPathVo(mapId, 0, 0, infos[2], "n"), null);
                    }

                    //自动跳转过去后,自动打开任务对话
                    if (isAuto)
                    {
                        NpcDialogView.needAutoOpenFun = true;
                    }
                    break;
                case "fb":
                    MapMode.Instance.NeedGuideMainTask = true;
                    uint copyID = uint.Parse(infos[2]);
                    CopyControl.Instance.RunAndOpenCopy(copyID, false);
                    break;
                // "hd" opens the UI guide whose id is the second trace part.
                case "hd":
                    UIGuideConst.openByUIGuideID(int.Parse(infos[1]));
                    break;
                case "zs":
                    MessageManager.Show(LanguageManager.GetWord("TaskNavigator_600"), MessageManager.ShowType.NORMAL);
                    break;
                case "sd":
                    MessageManager.Show(LanguageManager.GetWord("TaskNavigator_700"), MessageManager.ShowType.NORMAL);
                    break;
                case "sh":
                    MallShopView.Instance.OpenView(MallShopView.OpenType.Limit, StoreShopConst.StoreType.Limit);
                    break;
                case "pfb":
                    CopyControl.Instance.RunAndOpenCopy(Com.Game.Module.Copy.CopyType.Principle);
                    break;
                case "jfb":
                    CopyControl.Instance.RunAndOpenCopy(Com.Game.Module.Copy.CopyType.Exp);
                    break;
                case "kfb":
                    CopyControl.Instance.RunAndOpenCopy(Com.Game.Module.Copy.CopyType.Gold);
                    break;
                case "cj":
                    UIGuideConst.openByUIGuideID(11);
                    break;
                default:
                    break;
            }
            // Reached by every tag, including unknown ones, but not by the early returns above.
            taskGuide.SetActive(false);
        }

        public void updateGuildText(TaskVo task)
        {
            if (taskGameObj == null)
            {
                return;
            }
            // Below the guild level, only the guild block is hidden, and the root visibility is
            // left as it was.
            if (MeVo.instance.Level < TaskModel.Instance.GuildNeedLvl)
            {
                taskGuildObj.SetActive(false);
                return;
            }
            taskGameObj.SetActive(AppMap.Instance.mapParser.MapVo.type != 7 && AppMap.Instance.mapParser.MapVo.type != 8);
            // Without a guild, the block still shows when function 131 is open, with a prompt text
            // instead of a task.
            if (MeVo.instance.guildId == 0)
            {
                taskGuildObj.SetActive(GameConfig.isFuncOpen(131));
                lblGuildTask.text = LanguageManager.GetWord("TaskNavigator_800");
                return;
            }
            if (task == null)
            {
                taskGuildObj.SetActive(false);
                return;
            }
            taskGuildObj.SetActive(GameConfig.isFuncOpen(131));
            // Moves the whole block to y 10 when the main task part is hidden and to y -40 when it
            // is visible.
            if (!taskMainObj.activeSelf)
            {
                taskGameObj.transform.localPosition = new Vector3(0, 10, 0);
            }
            else
            {
                taskGameObj.transform.localPosition = new Vector3(0, -40, 0);
            }
            if (lblGuildTask != null)
            {
                // The title is formatted with the current run and 20. For example, taskGuildCount
                // 4 gives 5 and 20, and a guild-first task shows 0.
                lblGuildTitle.text = String.Format(LanguageManager.GetWord("TaskNavigator_900"), TaskUtil.IsTaskGuildFirst(task) ? 0 : TaskModel.Instance.taskGuildCount + 1, 20u);
                lblGuildTask.text = TaskUtil.GetTaskDescribe(task);
            }
        }
    }
}

/*
 * Caches the player's daily liveness state received from the server and turns changes to it into
 * notifications for the experience UI. LivenessInfo installs a full snapshot of per-activity
 * progress and claimed reward tiers. UpdateLivenessInfo, UpdateMoney and RewardCallback then patch
 * that state and raise the matching DataUpdate code. The boss-time methods turn server schedules
 * into display strings that ExperienceItem reads, and OpenExperieItem routes an activity id to the
 * view, scene or guide that starts it. LivenessInfo must run before the update methods, because
 * they use the dictionaries it creates.
 */
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.ZiFu;
using Com.Game.Module.Adventure;
using Com.Game.Module.Boss;
using Com.Game.Module.ClimbTower;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.Exploration;
using Com.Game.Module.FiveRefine;
using Com.Game.Module.GuardShengZong;
using Com.Game.Module.PvpDuel;
using Com.Game.Module.SummonBoss;
using Assets.Scripts.com.game.module.Task;
using Com.Game.Module.TeamCopy;
using com.game.Public.Message;
using com.game.Public.Rules;
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.Quiz;
using com.game.module.StarMaze;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using Assets.Scripts.com.game.module.KingWar;
using PCustomDataType;
using Proto;
using System;
using System.Collections.Generic;

namespace com.game.module.Experience
{
    public class ExperienceMode : BaseMode<ExperienceMode>
    {
        public ushort CurLivenessValue { get; private set; }
        /// <summary>
        /// Progress keyed by activity id; ExperienceItem reads count and value from each entry.
        /// </summary>
        public Dictionary<uint, PLiveness> Infos { get; private set; }
        /// <summary>
        /// Used as a set of claimed reward tier ids; every stored value is 1.
        /// </summary>
        public Dictionary<ushort, byte> RewardInfo { get; private set; }
        /// <summary>
        /// These four codes are passed to DataUpdate so that listeners can tell which part of the
        /// state changed.
        /// </summary>
        public const int UPDATE_EXPERIENCE_BTN_STATE = 1;
        public const int UPDATE_LIVENESS = 2;
        public const int UPDATE_REWARD = 3;
        public const int UPDATE_MONEY = 4;
        private List<SysLivenessVo> ls;
        /// <summary>
        /// Id of the most recently claimed tier. It is set before UPDATE_REWARD is raised, so
        /// listeners can read it.
        /// </summary>
        public ushort GetRewardId { get; private set; }
        public string NextOpenTime_Weapon_BOSS { get; private set; }
        public string NextOpenTime_Fashion_BOSS { get; private set; }
        public string NextOpenTime_Random_BOSS { get; private set; }
        /// <summary>
        /// 是否显示鼠标移上的Tips
        /// </summary>
        public bool IsShowTips
        {
            get
            {
                if (CurLivenessValue <= 0) return false;

                // The liveness table is reread on every get. The result is true as soon as one
                // tier has a unikey at or below the current value and is missing from RewardInfo.
                // For example, a value of 60 with tiers 20, 50 and 80, where only 20 is claimed,
                // returns true because of tier 50.
                ls = BaseDataMgr.instance.GetDataListByType<SysLivenessVo>();
                foreach (SysLivenessVo vo in ls)
                {
                    if (vo.unikey <= CurLivenessValue && !RewardInfo.ContainsKey(Convert.ToUInt16(vo.unikey)))
                        return true;
                }
                return false;
            }
        }
        public void SummonBossNextTime(List<PSummonNextTime> list)
        {
            foreach (PSummonNextTime vo in list)
            {
                // Only boss types 1 and 2 are stored, and other types are ignored. A later entry
                // of the same type overwrites an earlier one.
                if (vo.bossType == 1)
                {
                    NextOpenTime_Weapon_BOSS = string.Format(LanguageManager.GetWord("ExperienceMode_300"), vo.hour, vo.min);
                }
                else if (vo.bossType == 2)
                {
                    NextOpenTime_Fashion_BOSS = string.Format(LanguageManager.GetWord("ExperienceMode_400"), vo.hour, vo.min);
                }
            }
        }
        public void BossRandomNextTime(List<PRandomBoss> list)
        {
            int ServerTimestamp = ServerTime.Instance.Timestamp;
            // Shifts the timestamp by 28800 seconds (eight hours) and keeps only the seconds
            // within the day. For example, OneDay = 37800 gives CurHour 10 and CurMin 30.
            int OneDay = (ServerTimestamp + 28800) % 86400;
            int CurHour = OneDay / 3600;
            int CurMin = OneDay % 3600 / 60;

            foreach (PRandomBoss vo in list)
            {
                // The first entry whose birth time is still ahead sets the text and stops the
                // loop. An entry at exactly the current minute counts as passed. Each passed entry
                // writes the other wording with list[0]'s time, so that text remains when no entry
                // is ahead. At 10:30 with entries 08:00, 12:00 and 20:00, the text ends on 12:00.
                // An empty list leaves the previous value unchanged.
                if (CurHour < vo.bornHour || (CurHour == vo.bornHour && CurMin < vo.bornMin))
                {
                    NextOpenTime_Random_BOSS = string.Format(LanguageManager.GetWord("ExperienceMode_500"), vo.bornHour, vo.bornMin);
                    break;
                }
                else {
                    NextOpenTime_Random_BOSS = string.Format(LanguageManager.GetWord("ExperienceMode_600"), list[0].bornHour, list[0].bornMin);
                }
            }
        }
        public void LivenessInfo(LivenessInfoMsg_53_1 msg)
        {
            // Replaces both dictionaries instead of merging into them, and raises no DataUpdate.
            // Dictionary.Add throws if the message repeats an id.
            CurLivenessValue = msg.value;
            Infos = new Dictionary<uint, PLiveness>();
            RewardInfo = new Dictionary<ushort, byte>();
            foreach (PLiveness info in msg.info)
            {
                Infos.Add(info.id, info);
            }
            foreach (ushort info in msg.rewardInfo)
            {
                RewardInfo.Add(info, 1);
            }
        }
        public void UpdateLivenessInfo(LivenessInfoUpdateMsg_53_2 msg)
        {
            CurLivenessValue = msg.value;
            // Inserts or replaces the single changed activity, then notifies listeners with
            // UPDATE_LIVENESS.
            if (Infos.ContainsKey(msg.info.id))
            {
                Infos[msg.info.id] = msg.info;
            }
            else Infos.Add(msg.info.id, msg.info);
            DataUpdate(UPDATE_LIVENESS);
        }
        public void UpdateMoney(uint value)
        {
            // The balance is stored on MeVo before the notification, so listeners read the new
            // value.
            MeVo.instance.livenessCoin = value;
            DataUpdate(UPDATE_MONEY);
        }
        public void RewardCallback(ushort id)
        {
            GetRewardId = id;
            // A repeated callback for the same tier does not add it a second time.
            if (!RewardInfo.ContainsKey(id))
            {
                RewardInfo.Add(id, 1);
            }
            SysLivenessVo vo = BaseDataMgr.instance.GetDataById<SysLivenessVo>(id);
            // Parses the tier's reward string into integers and passes the first two to the
            // new-items alert. addComplete is then called for that single entry.
            int[] rs = StringUtils.GetStringToInt(vo.reward);
            Singleton<CommonNewItemsAlertView>.Instance.addOneGoods((uint)rs[0], (uint)rs[1]);
            Singleton<CommonNewItemsAlertView>.Instance.addComplete();
            DataUpdate(UPDATE_REWARD);
        }
        public void OpenExperieItem(int type)
        {
            // Each known activity id maps to the view or action that starts it. Ids not listed
            // fall through to UIGuideConst.openByUIGuideID.
            switch (type)
            {
                case (int)Activity_Id.T_PALACE:
                    Singleton<ClimbTowerView>.Instance.OpenView(false);
                    break;
                case (int)Activity_Id.AE_AREA:
                    Singleton<AdventureView>.Instance.OpenView();
                    break;
                case (int)Activity_Id.SECRT_AREA:
                    Singleton<ExplorationControl>.Instance.OpenView();
                    break;
                case (int)Activity_Id.WORLD_BOSS:
                    Singleton<BossView>.Instance.OpenView();
                    break;
                case (int)Activity_Id.G_GUILD:
                    // The guild activity needs the player to be in a guild; otherwise an error
                    // message is shown instead of a view.
                    if (MeVo.instance.guildId > 0)
                        Singleton<GuardMainView>.Instance.OpenView();
                    else
                        MessageManager.ShowError(LanguageManager.GetWord("ExperienceMode_100"));
                    break;
                case (int)Activity_Id.CHANG_JIN_BANG:
                    // The quiz is entered by a scene change, which is allowed only while QuizMode
                    // is ready or started.
                    if (Singleton<QuizMode>.Instance.IsReady || Singleton<QuizMode>.Instance.IsStart)
                        Singleton<MapMode>.Instance.changeScene(40003u, true, 5, 1.5f);
                    else
                        MessageManager.ShowError(LanguageManager.GetWord("ExperienceMode_200"));
                    break;
                case (int)Activity_Id.GONG_XUN:
                    Singleton<FiveRefineView>.Instance.OpenView();
                    break;
                case (int)Activity_Id.PVP1V1:
                    Singleton<PVPDuelView>.Instance.OpenView();
                    break;
                case (int)Activity_Id.TEAME_COPY:
                    Singleton<TeamCopyView>.Instance.OpenView();
                    break;
                case (int)Activity_Id.ZHAO_HUAN_SHI:
                    Singleton<BossRandomView>.Instance.OpenView();
                    break;
                // This literal id calls ViewManager.CloseAllView before handing off to
                // TaskNavigator's guild navigation.
                case 100101:
                    ViewManager.CloseAllView();
                    Singleton<TaskNavigator>.Instance.onNavigateGuildClicked(null);
                    break;
                case (int)Activity_Id.STAR_MAZE:
                    // While StarMazeMode.ShowTips is false, the rules window for the star maze
                    // opens instead of the activity view.
                    if (Singleton<StarMazeMode>.Instance.ShowTips)
                        Singleton<StarMazeActivityView>.Instance.OpenView();
                    else
                        RulesView.instance.ShowWindow((int)Activity_Id.STAR_MAZE);
                    break;

                default:
                    UIGuideConst.openByUIGuideID(type);
                    break;
            }
        }
        public void UpdateActBtn(int type, bool state)
        {
            // Wraps the activity id and state in an ExperienceActBtnUpdateEvent and sends it under
            // UPDATE_EXPERIENCE_BTN_STATE.
            DataUpdateWithParam(UPDATE_EXPERIENCE_BTN_STATE, new ExperienceActBtnUpdateEvent(type, state));
        }
    }
}

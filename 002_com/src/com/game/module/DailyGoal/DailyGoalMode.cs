/*
 * Holds the client-side state for daily goals and growth tasks. Requests go out as messages on
 * modules 44 and 48 through AppNet.gameNet, and the Update methods merge the server's lists into
 * dailyGoalList and growTaskList. After each merge or claim, the matching red-dot flag is
 * recomputed and DataUpdate is called with one of the UPDATE_ codes so listeners can refresh.
 * Daily goals that have a start_time window in the static table get their state moved between 0
 * and 1 by comparing the window with the server time. ShowTips is true when either flag is set.
 */
using Proto;
using System.Collections.Generic;
using System.IO;

using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module;
using com.game.module.InvestPlan;
using com.game.module.Mall;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using com.game.module.Guide;

namespace com.game.module.DailyGoal
{
    public class DailyGoalMode: BaseMode<DailyGoalMode>
    {
        /// <summary>
        /// Codes passed to DataUpdate so listeners can tell which kind of change happened.
        /// </summary>
        public const byte UPDATE_INFO = 1;
        public const byte UPDATE_DG = 2;
        public const byte UPDATE_GROW_INFO = 3;
        public const byte UPDATE_GROW_REWARD = 4;
        public const byte UPDATE_GETEXP = 5;

        /// <summary>
        /// Active window of one daily goal, with each bound stored as first*100+second of the
        /// numbers parsed from the table string.
        /// </summary>
        private class DGTime
        {
            public int id;
            public float startTime;
            public float endTime;
        }

        public List < PCustomDataType.PDailyGoal > dailyGoalList { get; private set; }

        /// <summary>
        /// Set by UpdateTips when any counted daily goal is in state 1, the state in which
        /// DailyGoalObj shows the claim button.
        /// </summary>
        public bool ShowTipsDaily;
        private bool _ShowTipsGrow;
        public override bool ShowTips
        {
            get { return ShowTipsDaily || _ShowTipsGrow; }
        }
        private Dictionary<int, DGTime> _DGTimes;

        /// <summary>
        /// Built once, on first access, from the static table. Only goals whose start_time string
        /// is longer than 2 characters get an entry, so UpdateTips leaves goals without a window at
        /// whatever state the server sent.
        /// </summary>
        private Dictionary<int, DGTime> DGTimes
        {
            get
            {
                if (_DGTimes == null)
                {
                    _DGTimes = new Dictionary<int, DGTime>();
                    List<SysDailyGoalVo> lit = BaseDataMgr.instance.GetDailyGoalVoList();
                    foreach (SysDailyGoalVo CD in lit)
                    {
                        if (CD.start_time.Length > 2)
                        {
                            DGTime dt = new DGTime();
                            int[] com = StringUtils.GetArrayStringToInt(CD.start_time);
                            // Example: a start_time that parses to 12 and 30 is stored as 1230.
                            // UpdateTips compares this value with the one from
                            // DailyGoalView.GetSeverTime.
                            dt.startTime = com[0]*100 +  com[1];

                            com = StringUtils.GetArrayStringToInt(CD.end_time);
                            dt.endTime = com[0] * 100 + com[1];

                            _DGTimes.Add(CD.id, dt);
                        }
                    }
                }
                
                return _DGTimes;
            }
        }

        public byte RewardId { get; private set; }
        public List<PCustomDataType.PGrowTask> growTaskList { get; private set; }
        public uint GrowRewardId { get; private set; }

        /// <summary>
        /// Sends a request with no arguments on module 44 command 1. Nothing is sent while the open
        /// check for FunctionOpenType.Born fails.
        /// </summary>
        public void GetInfoFromSever()
        {
			if(OpenLevelLimitManager.CheckOpenState((int)FunctionOpenType.Born, false) == false)return;
			MemoryStream stream = new MemoryStream();
			Module_44.write_44_1(stream);
			AppNet.gameNet.send(stream, 44, 1);
        }

        public void GetReward(byte id)
        { 
			MemoryStream stream = new MemoryStream();
			Module_44.write_44_3(stream, id);
			AppNet.gameNet.send(stream, 44, 3);
        }

        /// <summary>
        /// The first call adopts the given list reference as it is. Later calls merge by id: a
        /// known entry has its state and value overwritten, an unknown id is appended, and a null
        /// list leaves the data unchanged.
        /// </summary>
        public void UpdateInfo(List<PCustomDataType.PDailyGoal> DgList)
        {
            if (dailyGoalList == null)
            {
                dailyGoalList = DgList;
            }
            else
            {
                if (DgList != null)
                {
                    foreach (PCustomDataType.PDailyGoal da in DgList)
                    {
                        bool isNewPdg = true;
                        foreach (PCustomDataType.PDailyGoal pdg in dailyGoalList)
                        {
                            if (da.id == pdg.id)
                            {
                                pdg.state = da.state;
                                pdg.value = da.value;
                                isNewPdg = false;
                                break;
                            }
                        }

                        if (isNewPdg)
                        {
                            dailyGoalList.Add(da);
                        }
                    }
                }
            }

            // Tips are recomputed before DataUpdate so that listeners read an up-to-date ShowTips.
            UpdateTips();
            DataUpdate(UPDATE_INFO);
            Singleton<InvestPlanMode>.Instance.CheckMouthCardTips();
        }

        /// <summary>
        /// Ids 17 and 18 are skipped entirely and never raise ShowTipsDaily. For a windowed goal
        /// inside its window, state 0 becomes 1; outside the window, state 1 becomes 0; state 2 is
        /// never touched. Example: with window 1200–1400, a server time of 1300 turns state 0 into
        /// 1 and sets the flag, and a time of 1500 turns it back to 0.
        /// </summary>
        private void UpdateTips()
        {
            ShowTipsDaily = false;
            float severTime = Singleton<DailyGoalView>.Instance.GetSeverTime(SystemData.ServerTime.Instance.Timestamp);
            foreach (PCustomDataType.PDailyGoal pdg in dailyGoalList)
            {
                if ( pdg.id == 17 || pdg.id == 18)
                {
                    continue;
                }

                if (DGTimes.ContainsKey( (int)pdg.id ))
                {
                    DGTime dt = DGTimes[(int)pdg.id];
                    if (dt.startTime <= severTime && dt.endTime >= severTime)
                    {
                        if (pdg.state == 0)
                        {
                            pdg.state = 1;
                        }
                    }
                    else
                    {
                        if (pdg.state == 1)
                        {
                            pdg.state = 0;
                        }
                    }
                }

                if (pdg.state == 1)
                {
                    ShowTipsDaily = true;
                }
            }
        }

        /// <summary>
        /// Marks the claimed goal as state 2 locally. If the id is not in the list, there is no tip
        /// refresh and no DataUpdate, but the month-card tip check still runs.
        /// </summary>
        public void UpdateReward(byte id)
        {
            RewardId = id;
            PCustomDataType.PDailyGoal pdg = GetPDailyGoal(RewardId);
            if (pdg != null)
            {
                pdg.state = 2;

                UpdateTips();
                DataUpdate(UPDATE_DG);
            }
            Singleton<InvestPlanMode>.Instance.CheckMouthCardTips();
        }

        /// <summary>
        /// Linear search by id. Returns null when the list has not been loaded yet or the id is
        /// absent.
        /// </summary>
        public PCustomDataType.PDailyGoal GetPDailyGoal(byte id)
        {
            if (dailyGoalList == null)
                return null;

            foreach (PCustomDataType.PDailyGoal pdg in dailyGoalList)
            {
                if (id == pdg.id)
                    return pdg;
            }

            return null;
        }

        /// <summary>
        /// Same open check as GetInfoFromSever, but the request goes to module 48 command 1 for
        /// growth tasks.
        /// </summary>
        public void GetGrowInfoFromSever()
        {
            if (OpenLevelLimitManager.CheckOpenState((int)FunctionOpenType.Born, false) == false) return;
            MemoryStream stream = new MemoryStream();
            Module_48.write_48_1(stream);
            AppNet.gameNet.send(stream, 48, 1);
        }

        public void GetGrowReward(uint id)
        {
            MemoryStream stream = new MemoryStream();
            Module_48.write_48_3(stream, id);
            AppNet.gameNet.send(stream, 48, 3);
        }

        /// <summary>
        /// Opens the waiting view before sending the module 44 command 5 request.
        /// </summary>
        public void GetExp(byte type)
        {
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();

            MemoryStream stream = new MemoryStream();
            Module_44.write_44_5(stream, type);
            AppNet.gameNet.send(stream, 44, 5);
        }

        /// <summary>
        /// Same merge rule as UpdateInfo, copying state, n and sum for ids that are already known.
        /// </summary>
        public void UpdateGrowInfo(List<PCustomDataType.PGrowTask> growList)
        {
            if (growTaskList == null)
            {
                growTaskList = growList;
            }
            else
            {
                if (growList != null)
                {
                    foreach (PCustomDataType.PGrowTask da in growList)
                    {
                        bool isNewPdg = true;
                        foreach (PCustomDataType.PGrowTask pdg in growTaskList)
                        {
                            if (da.id == pdg.id)
                            {
                                pdg.state = da.state;
                                pdg.n = da.n;
                                pdg.sum = da.sum;
                                isNewPdg = false;
                                break;
                            }
                        }

                        if (isNewPdg)
                        {
                            growTaskList.Add(da);
                        }
                    }
                }
            }

            UpdateGrowTips();
            DataUpdate(UPDATE_GROW_INFO);
        }

        /// <summary>
        /// Stops at the first task in state 1.
        /// </summary>
        private void UpdateGrowTips()
        {
            _ShowTipsGrow = false;
            for (int i = 0; i < growTaskList.Count; i++)
            {
                if (growTaskList[i].state == 1)
                {
                    _ShowTipsGrow = true;
                    break;
                }
            }
        }

        /// <summary>
        /// A claimed growth task is removed from the list rather than given a new state. If the id
        /// is absent, the list is unchanged but UPDATE_GROW_REWARD is still raised.
        /// </summary>
        public void UpdateGrowReward(uint id)
        {
            GrowRewardId = id;
            for (int i = 0; i < growTaskList.Count; i++)
            {
                if (growTaskList[i].id == id)
                {
                    growTaskList.RemoveAt(i);
                    break;
                }
            }

            UpdateGrowTips();
            DataUpdate(UPDATE_GROW_REWARD);
        }

        public uint GetExp_Exp { get; set; }
        public uint GetExp_Coin { get; set; }
        public uint GetExp_Diam { get; set; }
        /// <summary>
        /// The gained exp is shown as a new-item popup only while the level-up effect is not open.
        /// GetExp_Exp is reset to 0 before listeners are notified.
        /// </summary>
        public void OnGetExp(byte type, uint cost, uint exp)
        {
            if (Singleton<com.game.Public.LevelUpEffect.LevelUpEffect>.Instance.IsOpened == false)
            {
                Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addOneGoods(900003, exp);
                Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete();
            }

            GetExp_Exp = 0;
            DataUpdate(UPDATE_GETEXP);
        }
    }
}

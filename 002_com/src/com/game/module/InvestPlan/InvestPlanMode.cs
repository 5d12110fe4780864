/*
 * Holds the client-side lists for investment plans, pay activities, gift packs (HaoliInfo), the
 * pay ranking and month-card goals, and tells listeners about changes by passing numbered codes to
 * DataUpdate. Incoming setters replace or patch a list, then refresh a cached tip flag through
 * CheckTips or CheckHaoliTips, and most of them also raise an update code. ShowTips combines those
 * cached flags with a live scan of investItems. Plan grouping goes through SysInvestmentVo config:
 * getListPlanById looks up each stored entry's group, so every id in investItems must exist in
 * that config.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using System;
using System.Collections.Generic;
using Com.Game.Module.Manager;

namespace com.game.module.InvestPlan
{
    class InvestPlanMode : BaseMode<InvestPlanMode>
    {
        /// <summary>
        /// Compared with a gift's type in UpdateHaoliReward; only the diamond type raises the
        /// bought count there.
        /// </summary>
        public static byte BUY_TYPE_PAY = 0;
        public static byte BUY_TYPE_DIAMAND = 1;

        /// <summary>
        /// Values for the state of a gift entry (PSuperGiftData): STATE_CAN_REWARD is what
        /// CheckHaoliTips looks for, and UpdateHaoliReward resets an entry to STATE_CAN_BUY.
        /// </summary>
        public static byte STATE_CAN_BUY = 0;
        public static byte STATE_CAN_REWARD = 1;

        /// <summary>
        /// Set to false by UpdateHaoliInfo and to true by UpdateHaoliReward. Both raise the same
        /// UPDATE_HAOLI_REWARD code, so listeners can read this flag to tell the two cases apart.
        /// </summary>
        public bool IsRewardMode = false;

        /// <summary>
        /// Cached tip flags: _Tips is written only by CheckTips, _HaoliTips only by CheckHaoliTips,
        /// and _MouthCardTips only by CheckMouthCardTips, so each one stays stale until its check
        /// runs again.
        /// </summary>
        private bool _Tips;
        private bool _MouthCardTips;
        private bool _HaoliTips;

        /// <summary>
        /// Daily goal ids that CheckMouthCardTips scans; in TW_CHECK mode, id 18 is skipped.
        /// </summary>
        public List<uint> DailyGoalIdList = new List<uint>() { 17, 18 };//月卡ｉｄ

        /// <summary>
        /// Codes passed to DataUpdate; InvestPlanView reacts only to UPDATE_INVEST_INFO.
        /// </summary>
        public readonly int UPDATE_INVEST_INFO = 1;
        public readonly int UPDATE_ACTIVITIES_REWARD = 3;

        public readonly int UPDATE_HAOLI_BUY = 5;
        public readonly int UPDATE_HAOLI_REWARD = 6;

        public bool isFirstOpen = true;  //首次打开  UIGuide测试需要

        public List<PCustomDataType.PPayActivityInfo> ActivitiesData { get; private set; }

        public List<PCustomDataType.PSuperGift> HaoliInfo { get; private set; }

        public List<PCustomDataType.PInvestment> investItems = new List<PCustomDataType.PInvestment>();

        /// <summary>
        /// Remembered by GetPayActivityReward so that listeners handling UPDATE_ACTIVITIES_REWARD
        /// know which activity entry was claimed.
        /// </summary>
        public uint RewardId { get; private set; }
        public byte RewardIndex { get; private set; }

        /// <summary>
        /// Written by UpdateHaoliInfo and UpdateHaoliReward for the gift they matched; these keep
        /// their old values when no id or index matches.
        /// </summary>
        public uint RewardHaoliType { get; private set; }
        public uint RewardHaoliId { get; private set; }
        public byte RewardHaoliIndex { get; private set; }

        /// <summary>
        /// True when any pay activity entry or gift entry has a claimable state, any investment has
        /// state 1, or a month-card goal has state 1. Only the investment part is computed live;
        /// the others are read from cached flags.
        /// </summary>
        public override bool ShowTips
        {
            get
            {
                return _Tips || _HaoliTips
                    || HasInvestPlanReward()
                    || _MouthCardTips;
            }
        }

        /// <summary>
        /// The gift section counts as open only after UpdateHaoliList has supplied a non-empty
        /// list.
        /// </summary>
        public bool HaoLiOpen()
        {
            return (HaoliInfo != null) && (HaoliInfo.Count > 0);
        }

        /// <summary>
        /// False for an empty list, so "all claimed" needs at least one entry, and every entry must
        /// then be in state 2. For example, states {2,2} give true and {2,1} give false.
        /// </summary>
        public bool InvestAllGet
        {
            get
            {
                if (investItems.Count <= 0)
                {
                    return false;
                }
                foreach (var item in investItems)
                {
                    if (item.state != 2)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// True only when no pay activity data is loaded (null or empty) and InvestAllGet is true.
        /// Any loaded activity makes this false, whatever its entries' states are.
        /// </summary>
        public bool AllGet
        {
            get
            {
                bool isAllGet = true;
                if ((ActivitiesData != null) && (ActivitiesData.Count > 0))
                {
                    isAllGet = false;
                }
                return isAllGet && InvestAllGet;
            }
        }

        /// <summary>
        /// CheckTips runs before the merge and reads only ActivitiesData; investment tips come from
        /// HasInvestPlanReward inside ShowTips. Items are only appended, skipping any that Contains
        /// already finds, and none are ever replaced or removed here.
        /// </summary>
        public void UpdateInvestInfo(bool isUpdate, List<PCustomDataType.PInvestment> items)
        {
            if (isUpdate)
            {
                CheckTips();
            }

            foreach (PCustomDataType.PInvestment type in items)
            {
                if (!this.investItems.Contains(type))
                {
                    this.investItems.Add(type);
                }
            }

            DataUpdate(UPDATE_INVEST_INFO);
        }

        #region 排行榜
        public List<PCustomDataType.PPayRankActivity> ListPayRank { get; private set; }

        public enum TopPayType
        {
            Recharge = 1,
            Cost     = 2,
        }

        public readonly int UPDATE_PAYTOPLIST = 7;
        /// <summary>
        /// Replaces the ranking list as a whole and notifies listeners with UPDATE_PAYTOPLIST.
        /// </summary>
        public void UpdatePayTopList(List<PCustomDataType.PPayRankActivity> list)
        {
            ListPayRank = list;
            DataUpdate(UPDATE_PAYTOPLIST);
        }

        #endregion

        /// <summary>
        /// Sets state 2 on every stored entry whose id equals the bought plan id, then refreshes
        /// the investment views.
        /// </summary>
        public void UpdateInvestInfoByBuy(ushort id)
        {
            for (int i = 0; i < investItems.Count; i++)
            {
                if (investItems[i].id == id) //购买了的Planid
                {
                    investItems[i].state = 2;
                }
            }
            DataUpdate(UPDATE_INVEST_INFO);
        }

        /// <summary>
        /// Replaces the list, so later UpdatePayActivityInfo patches apply to these objects. Only
        /// the tip flag is refreshed; no update code is raised.
        /// </summary>
        public void SetPayActivityInfo(List<PCustomDataType.PPayActivityInfo> activitiesData)
        {
            ActivitiesData = activitiesData;
            CheckTips();
        }

        /// <summary>
        /// Each gift's entries are sorted by index in ascending order, so later lookups and display
        /// follow index order. The tip flag is refreshed, but listeners are not notified.
        /// </summary>
        public void UpdateHaoliList(List<PCustomDataType.PSuperGift> info)
        {
            HaoliInfo = info;
            for (int i = 0; i < HaoliInfo.Count; i++)
            {
                HaoliInfo[i].data.Sort(SortGift);
            }
            CheckHaoliTips();
        }

        /// <summary>
        /// Expects HaoliInfo to be set, since it loops on HaoliInfo.Count. Only the first gift
        /// whose id matches, and within it only the first entry whose index matches, gets the new
        /// count and state. Flags and notification follow even when nothing matched.
        /// </summary>
        public void UpdateHaoliInfo(uint id, byte index, byte count, byte state)
        {
            for (int i = 0; i < HaoliInfo.Count; i++)
            {
                if (HaoliInfo[i].id == id)
                {
                    RewardHaoliType = HaoliInfo[i].type;
                    RewardHaoliId   = HaoliInfo[i].id;
                    for (int j = 0; j < HaoliInfo[i].data.Count; j++)
                    {
                        if (HaoliInfo[i].data[j].index == index)
                        {
                            RewardHaoliIndex = index;
                            HaoliInfo[i].data[j].count = count;
                            HaoliInfo[i].data[j].state = state;
                            break;
                        }
                    }
                    break;
                }
            }
            IsRewardMode = false;
            CheckHaoliTips();
            DataUpdate(UPDATE_HAOLI_REWARD);
        }

        /// <summary>
        /// Copies the limit and vip values onto the matching gift entries. Neither the tip flag nor
        /// listeners are updated.
        /// </summary>
        public void UpdateHaoliLimit(List<PCustomDataType.PSuperGiftLimit> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                UpdateHaoliLimitOne(list[i]);
            }
        }
        
        /// <summary>
        /// Stops at the first gift whose id matches and at its first entry whose index matches; a
        /// limit with no match is ignored.
        /// </summary>
        private void UpdateHaoliLimitOne(PCustomDataType.PSuperGiftLimit limit)
        {
            for (int i = 0; i < HaoliInfo.Count; i++)
            {
                if (HaoliInfo[i].id == limit.id)
                {
                    for (int j = 0; j < HaoliInfo[i].data.Count; j++)
                    {
                        if (HaoliInfo[i].data[j].index == limit.index)
                        {
                            HaoliInfo[i].data[j].limit = limit.limit;
                            HaoliInfo[i].data[j].vip = limit.vip;
                            break;
                        }
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// After a claim, the entry goes back to STATE_CAN_BUY. For diamond gifts the bought count
        /// rises by one but never above limit: limit 3 and count 1 give 2, while count 3 stays at
        /// 3.
        /// </summary>
        public void UpdateHaoliReward(uint id, byte index)
        {
            for (int i = 0; i < HaoliInfo.Count; i++)
            {
                if (HaoliInfo[i].id == id)
                {
                    RewardHaoliType = HaoliInfo[i].type;
                    RewardHaoliId = HaoliInfo[i].id;
                    for (int j = 0; j < HaoliInfo[i].data.Count; j++)
                    {
                        if (HaoliInfo[i].data[j].index == index)
                        {
                            RewardHaoliIndex = index;
                            HaoliInfo[i].data[j].state = STATE_CAN_BUY;
                            if (RewardHaoliType == BUY_TYPE_DIAMAND)
                            {
                                HaoliInfo[i].data[j].count = (byte)Math.Min(HaoliInfo[i].data[j].limit, HaoliInfo[i].data[j].count + 1);
                            }
                            break;
                        }
                    }
                    break;
                }
            }
            IsRewardMode = true;
            CheckHaoliTips();
            DataUpdate(UPDATE_HAOLI_REWARD);
        }

        /// <summary>
        /// Orders entries by index in ascending order, with equal indexes returning 0.
        /// UpdateHaoliList uses it to sort each gift's data.
        /// </summary>
        public int SortGift(PCustomDataType.PSuperGiftData x, PCustomDataType.PSuperGiftData y)
        {
            if (x.index < y.index)
            {
                return -1;
            }
            else if (x.index > y.index)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns early when no activity list has been loaded yet. For each update, the first
        /// activity with the same id gets the new value, and each state entry is written onto the
        /// data entry with the same index. The two repeatable single-recharge types also copy
        /// times. Only the tip flag is refreshed.
        /// </summary>
        public void UpdatePayActivityInfo(List<PCustomDataType.PPayActivityUpdate> info)
        {
            if (ActivitiesData == null)
            {
                return;
            }
            foreach (var updateInfo in info)
            {
                foreach (PCustomDataType.PPayActivityInfo activityInfo in ActivitiesData)
                {
                    if (activityInfo.id == updateInfo.id)
                    {
                        activityInfo.value = updateInfo.value;
                        foreach (var index in updateInfo.state)
                        {
                            foreach (var data in activityInfo.data)
                            {
                                if (data.index == index.index)
                                {
                                    ActivitiesView.ActivitiesType activityType = (ActivitiesView.ActivitiesType)activityInfo.type;
                                    if ((activityType == ActivitiesView.ActivitiesType.DanBiChongZhiChongFu) ||
                                        (activityType == ActivitiesView.ActivitiesType.MeiRiDanBiChongZhiChongFu))
                                    {
                                        data.times = index.times;
                                        data.state = index.state;
                                        break;
                                    }
                                    else
                                    {
                                        data.state = index.state;
                                        break;
                                    }
                                }
                            }
                        }
                        break;
                    }
                }
            }
            CheckTips();
        }

        /// <summary>
        /// ActivitiesData must already be set, since the foreach does not check for null. Marks the
        /// claimed entry as state 2, then refreshes tips before notifying listeners so that they
        /// see the updated flag.
        /// </summary>
        public void GetPayActivityReward(uint id, byte index)
        {
            RewardId    = id;
            RewardIndex = index;
            foreach (PCustomDataType.PPayActivityInfo activityInfo in ActivitiesData)
            {
                if (activityInfo.id == RewardId)
                {
                    foreach (var data in activityInfo.data)
                    {
                        if (data.index == RewardIndex)
                        {
                            data.state = 2;
                            break;
                        }
                    }
                    break;
                }
            }
            CheckTips();
            DataUpdate(UPDATE_ACTIVITIES_REWARD);
        }

        /// <summary>
        /// Clears the flag first and returns on the first entry in state 1, so the flag is false
        /// when the list is null or empty.
        /// </summary>
        private void CheckTips()
        {
            _Tips = false;
            if (ActivitiesData == null)
            {
                return;
            }
            foreach (PCustomDataType.PPayActivityInfo activityInfo in ActivitiesData)
            {
                foreach (var data in activityInfo.data)
                {
                    if (data.state == 1)
                    {
                        _Tips = true;
                        return;
                    }
                }
            }
        }

        #region 投资计划

        /// <summary>
        /// Looks only at the group that contains plan id, not at every investment.
        /// </summary>
        public bool HasInvestPlanReward(uint id)
        {
            List<PCustomDataType.PInvestment> invItems = getListPlanById(id);
            if (invItems != null && invItems.Count > 0)
            {
                for (int i = 0; i < invItems.Count; i++)
                {
                    if (invItems[i].state == 1)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public bool HasInvestPlanReward()
        {
            if (investItems != null && investItems.Count > 0)
            {
                for (int i = 0; i < investItems.Count; i++)
                {
                    if (investItems[i].state == 1)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Unlike CheckTips, this does not stop at the first matching id, so entries of every
        /// activity sharing that id are checked.
        /// </summary>
        public bool CheckActivityTips(uint id)
        {
            if (ActivitiesData == null)
            {
                return false;
            }
            foreach (PCustomDataType.PPayActivityInfo activityInfo in ActivitiesData)
            {
                if (activityInfo.id == id)
                {
                    foreach (var data in activityInfo.data)
                    {
                        if (data.state == 1)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        public bool CheckHaoliTips(uint id)
        {
            if (HaoliInfo == null)
            {
                return false;
            }
            foreach (PCustomDataType.PSuperGift info in HaoliInfo)
            {
                if (info.id == id)
                {
                    foreach (var data in info.data)
                    {
                        if (data.state == STATE_CAN_REWARD)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        private void CheckHaoliTips()
        {
            _HaoliTips = false;
            if (HaoliInfo == null)
            {
                return;
            }
            foreach (PCustomDataType.PSuperGift info in HaoliInfo)
            {
                foreach (var data in info.data)
                {
                    if (data.state == STATE_CAN_REWARD)
                    {
                        _HaoliTips = true;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Only goals with state 1 set the flag; a missing goal from DailyGoalMode is skipped. It
        /// scans DailyGoalMode at call time, so the flag changes only when this method is called.
        /// </summary>
        public void CheckMouthCardTips()
        {
            _MouthCardTips = false;
            foreach (uint id in DailyGoalIdList)
            {
                if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK) {
                    if (id == 18)
                        continue;
                } 
                PCustomDataType.PDailyGoal goal = Singleton<DailyGoal.DailyGoalMode>.Instance.GetPDailyGoal((byte)id);
                if (goal != null && goal.state == 1)
                {
                    _MouthCardTips = true;
                }
            }
        }

        //根据ID返回同组的计划
        public List<PCustomDataType.PInvestment> getListPlanById(uint planId)
        {
            // The plan's own config sets the group; each stored investment's config is then looked
            // up and kept when its group matches. For example, if 1001 and 1002 share a group,
            // asking for either id returns both stored entries. The result is always a new list
            // and empty when nothing matches.
            SysInvestmentVo vo = BaseDataMgr.instance.GetDataById<SysInvestmentVo>(planId);
            List<PCustomDataType.PInvestment> items = new List<PCustomDataType.PInvestment>();
            if (investItems.Count > 0)
            {
                for (int i = 0; i < investItems.Count; i++)
                {
                    SysInvestmentVo itemVo = BaseDataMgr.instance.GetDataById<SysInvestmentVo>(investItems[i].id);
                    if (vo.group == itemVo.group)
                    {
                        items.Add(investItems[i]);
                    }
                }
            }
            return items;
        }

        //当前计划是否领取过
        public bool HastPlanRewardGetAll(uint id)
        {
            // An empty group gives false. Otherwise this is true only when every entry is in state
            // 2, and the loop returns false at the first entry that is not.
            bool isGetAll = false;
            List<PCustomDataType.PInvestment> items = getListPlanById(id);
            if (items != null && items.Count > 0)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    if (items[i].state == 2)   //已经领取
                    {
                        isGetAll = true;
                    }
                    else                        //没有领取
                    {
                        return false;
                    }
                }
            }
            return isGetAll;
        }

        //当前期次已经过期
        public bool HastPlanRewardIsOverdue(uint id)
        {
            // need is parsed as integers, and only when its first value is 3 is times[1] used. An
            // entry counts as overdue if its n equals times[1] while its state is not 1, or if its
            // n is greater than times[1]. All entries must pass: with times [3,2], entries with
            // n=2 (state 2) and n=3 give true, and one entry with n=1 gives false.
            bool isOverdue = false;
            SysInvestmentVo vo = BaseDataMgr.instance.GetDataById<SysInvestmentVo>(id);
            int[] times = StringUtils.GetArrayStringToInt(vo.need);
            if (times[0] == 3)  //第几期
            {
                List<PCustomDataType.PInvestment> items = getListPlanById(id);
                if (items != null && items.Count > 0)
                {
                    for (int i = 0; i < items.Count; i++)
                    {
                        if ((items[i].n == times[1] && items[i].state != 1) || items[i].n > times[1])//1为 可以领取  2为已经领取
                        {
                            isOverdue = true;
                        }
                        else                        //没有过期
                        {
                            return false;
                        }
                    }
                }
            }
            return isOverdue;
        }
    }
}

/*
 * Keeps the player's trump collection as a sorted list of TrumpVo built from server PTrump
 * records, and tells listeners about changes through DataUpdate using the integer codes declared
 * at the top of the class. SetTrumpList replaces the whole collection. AddOneTrump and
 * updateTrunpList merge new or changed entries, re-sort with TrumpLogic.SortTrump, and send the
 * matching notices. Query methods split the list by the SysTrump.control flag, and several of them
 * drop entries that TianGongMode reports it holds. The rest of the class loads the tips table on
 * first use and picks level-based pet speech, quotes and speech intervals.
 */
using System;
using System.Collections.Generic;

using Proto;
using com.game.module.test;
using com.game.data;
using com.game.manager;
using UnityEngine;
using PCustomDataType;
using Assets.Scripts.com.game.consts;
using com.game.module.SystemData;
using com.game.module.GetTrumpEffectView;
using com.game.vo;
using com.u3d.bases.debug;
using com.game.module.effect;
using com.game.module.tiangong;
using com.game.utils;
using Com.Game.Module.Manager;
using com.game.module.Role;
using com.game.module.Guide;
using com.game.Public.Confirm;
using Com.Game.Module.Guild;
using com.game.sound;
using Com.Game.Module.LuckDraw;
using Com.Game.Consts;



namespace Com.Game.Module.Trump
{
    class TrumpMode : BaseMode<TrumpMode>
    {
        /// <summary>
        /// Event codes passed to DataUpdate; listeners compare the code they receive against these
        /// to decide what to refresh.
        /// </summary>
        public const int TrumpList = 1;        //宠物列表
        public const int NewTrump = 2;         //新增一个宠
        public const int UpdatedTrump = 3;     //宠物更新
        public const int UpStarTrump = 4;      //宠物升阶升星
        public const int UpQualityTrump = 5;   //宠物升品质
        public const int SkillUpgrade = 6;     //技能升级
        public const int WearEquip = 7;        //宠物穿装备
        public const int SkillPointInfo = 9;   //技能点信息
        public const int LevelUpgrade = 10; //灵包(宠物)升级消息
        public const int TrumpInLingBaoNumMax = 4;  //灵包(宠物)分组取得最大宠物数目
        private bool _isShowTips;

        /// <summary>
        /// Set to true whenever an incoming PTrump has trumpId 101; only SetTrumpList resets it to
        /// false.
        /// </summary>
        public bool have101 { get; set; }


        private TrumpTrumpPointMsg_38_9 _skillPointInfo = new TrumpTrumpPointMsg_38_9();

        /// <summary>
        /// Starts true so the first read of ShowTips computes the value; SetTrumpList and
        /// updateTrunpList set it back to true.
        /// </summary>
        private bool _needReCheckTips = true;

        private bool inited;

        public float nextSpeak;

        /// <summary>
        /// Caches the result of TrumpLogic.checkNeedTips and reruns the check only while
        /// NeedReCheckTips is set, so any change that affects tips must set that flag for the
        /// cached value to refresh.
        /// </summary>
        public override bool ShowTips
        {
            get
            {
                if (NeedReCheckTips)
                {
                    _isShowTips = TrumpLogic.checkNeedTips();
                    NeedReCheckTips = false;
                }
                return _isShowTips;
            }
        }
        public bool NeedReCheckTips { get { return _needReCheckTips; } set { _needReCheckTips = value; } }

        public TrumpVo CurrentTrump { get; private set; }

        public uint[] UpgradedSkill { get; private set; }

        public uint[] WearedEquip { get; private set; }

        /// <summary>
        /// 变化后添加用
        /// </summary>
        public TrumpVo trumpVoOld;

        /// <summary>
        /// Null until SetTrumpList or AddOneTrump first runs; CheckHasPet, the list getters,
        /// GetMyRentTrumps and updateTrunpList read it without a null check, so one of those two
        /// must have run first.
        /// </summary>
        public List<TrumpVo> AllTrumps { get; private set; }

        public TrumpTrumpPointMsg_38_9 skillPointInfo
        {
            get { return _skillPointInfo; }
            private set { _skillPointInfo = value; }
        }

        /// <summary>
        /// 技能点信息倒计时结束的时间戳
        /// </summary>
        public int skillPointEndTimestamp;

        /// <summary>
        /// Holds whatever was last passed to GetPTrump, exposed read-only through P_Trump.
        /// </summary>
        PCustomDataType.PTrump p_trump;
        public PCustomDataType.PTrump P_Trump
        {
            get { return p_trump; }
        }

        /// <summary>
        /// Separator for the pipe-delimited text fields of the tips table parsed in InitConfig.
        /// </summary>
        private char[] spl = new char[] { '|' };
        List<TipVo> tipsConfigs;

        /// <summary>
        /// 是否已经拥有召唤巨龙点坐骑
        /// </summary>
        /// <returns></returns>
        public bool CheckHasPet()
        {
            // Returns true at the first entry whose control flag is set; an empty list gives
            // false.
            for (int i = 0; i < AllTrumps.Count; i++)
            {
                if (AllTrumps[i].SysTrump.control)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 获取宠物法宝数目
        /// </summary>
        /// <returns></returns>
        public int GetPasvTrumpCount()
        {
            int count = 0;
            // Counts entries whose control flag is false, skipping any TianGongMode holds; e.g.
            // three such entries with one held there gives 2.
            for (int i = 0; i < AllTrumps.Count; i++)
            {
                if (!AllTrumps[i].SysTrump.control)
                {
                    if (Singleton<TianGongMode>.Instance.checkHaveTrump(AllTrumps[i].trumpId))
                        continue;
                    else
                        count++;
                }
            }
            return count;
        }

        /// <summary>
        /// 获取宠物灵包(灵兽)
        /// </summary>
        /// <returns></returns>
        public List<TrumpVo> GetAllLingBao()
        {
            List<TrumpVo> lingBao = new List<TrumpVo>();
            int size = AllTrumps.Count;
            for (int i = 0; i < size; i++)
            {
                TrumpVo pet = AllTrumps[i];
                if (pet.SysTrump.control)
                {
                    lingBao.Add(pet);
                }
            }
            return lingBao;
        }

        /// <summary>
        /// 获取宠物法宝
        /// </summary>
        /// <returns></returns>
        public List<TrumpVo> GetAllFaBao()
        {
            List<TrumpVo> faBao = new List<TrumpVo>();
            int size = AllTrumps.Count;
            for (int i = 0; i < size; i++)
            {
                TrumpVo trumpvo = AllTrumps[i];
                if (!trumpvo.SysTrump.control)
                {
                    faBao.Add(trumpvo);
                }
            }
            return faBao;
        }

        /// <summary>
        /// 获取宠物
        /// </summary>
        /// <returns></returns>
        public List<TrumpVo> GetAllTrump(Boolean HaveTiangong = false)
        {
            // With the default HaveTiangong false this returns the same entries GetPasvTrumpCount
            // counts; passing true keeps the TianGongMode entries too, giving the same result as
            // GetAllFaBao.
            List<TrumpVo> trumps = new List<TrumpVo>();
            int size = AllTrumps.Count;
            for (int i = 0; i < size; i++)
            {
                TrumpVo trumpvo = AllTrumps[i];
                if (!trumpvo.SysTrump.control)
                {
                    if (!HaveTiangong && Singleton<TianGongMode>.Instance.checkHaveTrump(trumpvo.trumpId))
                      continue;
                    trumps.Add(trumpvo);
                }
            }
           
            return trumps;
        }

        /// <summary>
        /// 设置宠物列表
        /// </summary>
        /// <param name="trumps"></param>
        public void SetTrumpList(List<PTrump> trumps)
        {
            // Reuses the existing list instance, so other holders of the AllTrumps reference see
            // the new contents.
            if (AllTrumps == null)
                AllTrumps = new List<TrumpVo>();
            AllTrumps.Clear();
            have101 = false;
            foreach (PTrump pTrump in trumps)
            {
                if (pTrump.trumpId == 101)
                {
                    have101 = true;
                }
                AllTrumps.Add(TrumpLogic.CreateTrumpVo(pTrump));
            }
            // Sorting happens before the TrumpList notice so listeners see the final order, which
            // index lookups such as GetTrumpIndexById depend on.
            AllTrumps.Sort(TrumpLogic.SortTrump);
            DataUpdate(TrumpList);
            NeedReCheckTips = true;
        }

        /// <summary>
        /// 按称号查找
        /// </summary>
        /// <param name="title"></param>
        /// <returns></returns>
        public List<TrumpVo> GetTrumpListByTitle(int title)
        {
            // Only entries whose control flag is false are considered; control entries never
            // match, even when their title is equal.
            List<TrumpVo> tempList = new List<TrumpVo>();
            foreach (TrumpVo trumpVo in AllTrumps)
            {
                if (!trumpVo.SysTrump.control)
                {
                    if (trumpVo.SysTrump.title == title)
                    {
                        tempList.Add(trumpVo);
                    }
                }
            }
            return tempList;

        }

        /// <summary>
        /// 根据宝宝ID返回宠物Vo
        /// </summary>
        /// <param name="trumpId"></param>
        /// <returns></returns>
        public TrumpVo GetTrumpByTrumpId(uint trumpId)
        {
            // Matches on the template trumpId, while GetTrumpById matches the instance Id; the
            // first match wins, and null comes back when there is no match or the list is not
            // built yet.
            if (AllTrumps != null)
            {
                foreach (TrumpVo trumpVo in AllTrumps)
                {
                    if (trumpVo.trumpId == trumpId)
                    {
                        return trumpVo;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 根据id获取宠物
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        public TrumpVo GetTrumpById(uint uid)
        {
            if (AllTrumps != null)
            {
                foreach (TrumpVo trumpVo in AllTrumps)
                {
                    if (trumpVo.Id == uid)
                    {
                        return trumpVo;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 根据宠物的唯一ID返回宠物列表位置
        /// </summary>
        /// <returns></returns>
        public int GetTrumpIndexById(uint uid)
        {
            // The index points into the sorted AllTrumps, so it holds only until the next sort; -1
            // when the id is absent.
            if (AllTrumps != null)
            {
                for (int i = 0; i < AllTrumps.Count; i++)
                {
                    if (AllTrumps[i].Id == uid)
                    {
                        return i;
                    }

                }
            }
            return -1;
        }

        public TrumpVo GetFightPetVo()
        {
            return null;
        }

        private PPet GetFightPet()
        {
            return null;
        }

        /// <summary>
        /// 新增一个宠物
        /// </summary>
        public void AddOneTrump(List<TrumpVo> trumps)
        {
            // Sends one TrumpList notice for the whole batch. It then sets CurrentTrump to each
            // added entry in turn and sends NewTrump for each, so a NewTrump listener must read
            // CurrentTrump inside its callback; afterwards CurrentTrump holds the last entry.
            if (AllTrumps == null)
            {
                AllTrumps = new List<TrumpVo>();
            }
            AllTrumps.AddRange(trumps);
            AllTrumps.Sort(TrumpLogic.SortTrump);
            DataUpdate(TrumpList);
            foreach (TrumpVo trump in trumps)
            {
                CurrentTrump = trump;
                DataUpdate(NewTrump);
            }
        }

        /// <summary>
        /// 更新宠物信息
        /// </summary>
        /// <param name="turmpList"></param>
        public void updateTrunpList(List<PTrump> turmpList)
        {
            // These flags build up across the whole batch and decide which notices are sent after
            // the loop.
            bool isTrumpInfoOpened = false;
            bool isUpRank = false;
            bool isUpQuality = false;
            foreach (PTrump pTrump in turmpList)
            {
                if (pTrump.trumpId == 101)
                {
                    have101 = true;
                }
                // Lookup is by template trumpId, so an incoming record overwrites the existing
                // entry of that kind instead of adding a second one.
                TrumpVo trump = GetTrumpByTrumpId(pTrump.trumpId);
                if (trump == null)
                {
                    trump = TrumpLogic.CreateTrumpVo(pTrump);
                    // An entry with the control flag that arrives while the list is still empty is
                    // reported to LingBaoGroupMode with its instance id; an entry added earlier in
                    // the same batch already makes Count non-zero.
                    if (AllTrumps.Count == 0 && trump.SysTrump.control)
                    {
                        Singleton<LingBaoGroupMode>.Instance.FirstGetLingBao(pTrump.id);
                    }
                    AllTrumps.Add(trump);
                    // The reward popup is skipped while the luck draw view or the roulette view is
                    // open.
                    if (!Singleton<LuckDrawView>.Instance.IsOpened && !Singleton<com.game.module.TurnPlate.GiftLuckyRouletteView>.Instance.IsOpened)
                        Singleton<CommonGetTreasureView>.Instance.OpenGetTrump(pTrump.trumpId, null);
                }
                else
                {
                    // The old and new values are compared before the overwrite; e.g. stored
                    // quality 2 and incoming 3 gives a difference of 1 and sets isUpQuality.
                    if (pTrump.quality - trump.pTrump.quality > 0)
                    {
                        isUpQuality = true;
                    }
                    // Star is widened to long before subtracting, so a lower incoming star gives a
                    // negative delta instead of wrapping; e.g. going from 5 to 4 gives -1 and no
                    // rank-up.
                    long starDelta = (long)pTrump.star - trump.pTrump.star;
                    if (starDelta > 0)
                    {
                        isUpRank = true;
                    }
                    // A snapshot of the previous values goes into trumpVoOld before the entry is
                    // overwritten in place; only the last updated entry's snapshot remains after
                    // the loop.
                    trumpVoOld = new TrumpVo();
                    TrumpLogic.SetTrumpVo(trump.pTrump, trumpVoOld);
                    TrumpLogic.SetTrumpVo(pTrump, trump);
                }

                // UpdatedTrump is sent only if the entry currently shown in TrumpInfoView, matched
                // by instance id, is part of this batch.
                if (!isTrumpInfoOpened && Singleton<TrumpInfoView>.Instance.currentTrump != null && Singleton<TrumpInfoView>.Instance.currentTrump.Id == pTrump.id)
                {
                    isTrumpInfoOpened = true;
                }
            }
            AllTrumps.Sort(TrumpLogic.SortTrump);
            if (isTrumpInfoOpened)
            {
                DataUpdate(UpdatedTrump);
            }
            // A star increase takes priority: when both star and quality rose in the batch, only
            // UpStarTrump is sent.
            if (isUpRank)
            {
                DataUpdate(UpStarTrump);
            }
            else if (isUpQuality)
            {
                DataUpdate(UpQualityTrump);
            }
            DataUpdate(TrumpList);
            NeedReCheckTips = true;
        }

        /// <summary>
        /// 获取宝宝窝装备
        /// </summary>
        /// <param name="trump"></param>
        /// <param name="pos"></param>
        /// <returns></returns>
        public int GetPetEquipByPos(PTrump trump, uint pos)
        {
            // Scans the embedItems key/value pairs for the given slot and returns that slot's
            // value as an int, or -1 when no pair has that key.
            for (int i = 0; i < trump.embedItems.Count; i++)
            {
                if (trump.embedItems[i].key == pos)
                {
                    return (int)trump.embedItems[i].val;
                }
            }
            return -1;
        }

        public void SetSkillPointInfo(TrumpTrumpPointMsg_38_9 msg)
        {
            // Turns the relative countdown into an absolute end time on the server clock; e.g.
            // countdown 300 at server timestamp 1000 gives 1300.
            skillPointEndTimestamp = (int)msg.countdown + ServerTime.Instance.Timestamp;
            skillPointInfo = msg;
            DataUpdate(SkillPointInfo);
        }

        /// <summary>
        /// 取得已出租或已洗练出租的宠物
        /// </summary>
        /// <param name="isRent"></param>
        /// <returns></returns>
        public List<TrumpVo> GetMyRentTrumps(bool isRent, bool isControl = false)
        {
            // Filters on GuildMode's rental state and on control equalling isControl, and both
            // branches drop entries TianGongMode holds; the control flag here is read fresh from
            // BaseDataMgr by trumpId.
            List<TrumpVo> temlList = new List<TrumpVo>();
            for (int i = 0; i < AllTrumps.Count; i++)
            {
                TrumpVo trumpVo = AllTrumps[i];
                SysTrumpVo sysTrumpVo = BaseDataMgr.instance.GetDataById<SysTrumpVo>(AllTrumps[i].trumpId);
                if (isRent)
                {
                    if (Singleton<GuildMode>.Instance.isTrumpRent(AllTrumps[i].trumpId) && sysTrumpVo.control == isControl)
                    {
                        if (!Singleton<TianGongMode>.Instance.checkHaveTrump(trumpVo.trumpId))
                            temlList.Add(trumpVo);
                    }
                }
                else
                {
                    if (!Singleton<GuildMode>.Instance.isTrumpRent(AllTrumps[i].trumpId) && sysTrumpVo.control == isControl && !Singleton<TianGongMode>.Instance.checkHaveTrump(trumpVo.trumpId))
                    {
                        temlList.Add(trumpVo);
                    }
                        
                }

            }
            return temlList;
        }

        /// <summary>
        /// 更新出租情况
        /// </summary>
        /// <param name="trumpId"></param>
        /// <param name="rent"></param>
        public void UpdateTrumpRent(uint trumpId, bool rent)
        {
            // Looks the entry up with GetTrumpById, so the value passed in is matched against the
            // instance Id; unknown ids are ignored. Renting stamps the current server time, and
            // ending a rental writes 0.
            TrumpVo trumpVo = GetTrumpById(trumpId);
            if (trumpVo == null)
            {
                return;
            }
            trumpVo.pTrump.rentUnixtime = rent ? (uint)ServerTime.Instance.Timestamp : 0;
        }

        public void InitConfig()
        {
            // Runs its body once; if the tips table is not loaded yet it returns without setting
            // inited, so a later call can try again.
            if (inited)
                return;
            if (BaseDataMgr.instance.GetDicByType<SysTipsVo>() == null)
                return;
            inited = true;
            Dictionary<uint, object>.ValueCollection values = BaseDataMgr.instance.GetDicByType<SysTipsVo>().Values;
            tipsConfigs = new List<TipVo>();
            foreach (SysTipsVo sysTipsVo in values)
            {
                TipVo tipVo = new TipVo();


                tipVo.startLevel = sysTipsVo.lvl;
                // Both fields are pipe-separated lists with empty pieces dropped, so text such as
                // a||b gives two entries.
                tipVo.petWords = sysTipsVo.content.Split(spl, StringSplitOptions.RemoveEmptyEntries);
                tipVo.quoteStrings = sysTipsVo.tips.Split(spl, StringSplitOptions.RemoveEmptyEntries);
                int[] tempArr = StringUtils.GetArrayStringToInt(sysTipsVo.interval);               
                // The interval needs at least two numbers; with fewer, the TipVo defaults of 20
                // and 30 stay in place.
                if (tempArr.Length >= 2)
                {
                    tipVo.minTime = tempArr[0];
                    tipVo.maxTime = tempArr[1];
                }
                tipsConfigs.Add(tipVo);
            }
        }

        TipVo GetTipVoByLevel(int level)
        {
            if (tipsConfigs == null)
                InitConfig();
            if (tipsConfigs == null)
                return null;
            // Picks the config with the highest startLevel not above level; e.g. startLevels 1, 10
            // and 30 with level 25 give the 10 entry. Of equal startLevels the first is kept, and
            // a level below all of them gives null.
            TipVo tipVo = null;
            int startLevel = 0;
            for (int i = 0; i < tipsConfigs.Count; i++)
            {
                if (level >= tipsConfigs[i].startLevel)
                {
                    if (tipVo == null || startLevel < tipsConfigs[i].startLevel)
                    {
                        startLevel = tipsConfigs[i].startLevel;
                        tipVo = tipsConfigs[i];
                    }
                }
            }
            return tipVo;
        }
        /// <summary>
        /// 获取宝宝说的话
        /// </summary>
        /// <returns></returns>
        public string GetPetSay()
        {
            TipVo tipVo = GetTipVoByLevel(MeVo.instance.Level);
            if (tipVo == null)
                return string.Empty;
            // With more than one line a random one replaces this; Random.Range with int arguments
            // excludes the upper bound, so every index from 0 to Length-1 can be chosen.
            string petSay = tipVo.petWords[0];
            if (tipVo.petWords.Length > 1)
                petSay = tipVo.petWords[UnityEngine.Random.Range(0, tipVo.petWords.Length)];
            // A chosen line equal to "0" yields an empty string.
            if (petSay == "0")
                return string.Empty;
            return petSay;
        }

        public int GetPetSayInternal()
        {
            // Returns 30 when no config applies; otherwise an int from minTime up to maxTime-1,
            // e.g. 20 to 29 with the defaults.
            TipVo tipVo = GetTipVoByLevel(MeVo.instance.Level);
            if (tipVo == null)
                return 30;
            return UnityEngine.Random.Range(tipVo.minTime, tipVo.maxTime);
        }
        public string GetQuoteString()
        {
            TipVo tipVo = GetTipVoByLevel(MeVo.instance.Level);
            if (tipVo == null)
                return string.Empty;
            // Falls back to the first pet line when the config has no quote strings.
            string petSay = tipVo.quoteStrings.Length > 0 ? tipVo.quoteStrings[0] : tipVo.petWords[0];
            if (tipVo.quoteStrings.Length > 1)
                petSay = tipVo.quoteStrings[UnityEngine.Random.Range(0, tipVo.quoteStrings.Length)];
            return petSay;
        }

        /// <summary>
        /// 设置PTrump的等级和星级信息
        /// </summary>
        /// <param name="trump"></param>
        /// <param name="lvl"></param>
        /// <param name="star"></param>
        public static void SetPTrumpInfo(PTrump trump, int lvl, int star)
        {
            // Does nothing for a null record or one with trumpId 0.
            if (trump == null || trump.trumpId == 0)
                return;
            trump.level = (ushort)lvl;
            // talentSkill is shifted by the star change before star is overwritten; e.g. going
            // from star 3 to 5 adds 2. Under unchecked uint arithmetic a drop from 5 to 3 wraps
            // around and ends up subtracting 2.
            trump.talentSkill += ((uint)star - trump.star);
            trump.star = (uint)star;
        }
        /// <summary>
        /// 记录宠物穿上装备后的属性
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public PCustomDataType.PTrump GetPTrump(PCustomDataType.PTrump p)
        {
            return p_trump = p;
        }

        /// <summary>
        /// 取得宠物战力
        /// </summary>
        /// <returns></returns>
        public uint getTrumpTotalFightPoint()
        {
            // Sums fight over the non-null entries; the result is 0 when the list is not built
            // yet.
            uint totalFight = 0;
            if (AllTrumps != null)
            {
                foreach (TrumpVo trump in AllTrumps)
                {
                    if (trump == null) continue;
                    totalFight += trump.fight;
                }
            }
            return totalFight;
        }
    }

    /// <summary>
    /// One row of the tips table as parsed by InitConfig, chosen by GetTipVoByLevel.
    /// </summary>
    class TipVo
    {
        public int startLevel;

        public string[] petWords;

        public string[] quoteStrings;

        /// <summary>
        /// Defaults used when the interval text has fewer than two numbers.
        /// </summary>
        public int minTime = 20;
        public int maxTime = 30;
    }
}

/*
 * Holds the client-side wing state and answers questions about it: the last info message from the
 * server, the per-wing send states and id lists built from config. Changes go through methods that
 * call DataUpdate with a numeric code, and views subscribed to dataUpdated refresh by that code.
 * The red-tip checks combine the cached info with config rows, player data and bag counts.
 * ShowTips caches the advancement result until NeedReCheckTips is set again. Lookups return null,
 * 0, false or -1 when the info or the states have not arrived.
 */
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.utils;
using PCustomDataType;
using Proto;
using com.game.vo;
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Tips;
using Assets.Scripts.com.game.module;
using System;


namespace Assets.Scripts.com.game.module.Alchemy.Wing
{
    class WingMode : BaseMode<WingMode>
    {
        private bool _isShowTips;
        /// <summary>
        /// Recomputes lazily: the advancement check runs only on the first read after the flag is
        /// set, and the cached result is returned until the flag is set again.
        /// </summary>
        public override bool ShowTips
        {
            get
            {
                if (NeedReCheckTips)
                {
                    _isShowTips = checkAdvancedRedTips();
                    NeedReCheckTips = false;
                }
                return _isShowTips; ;
            }
        }

        /// <summary>
        /// Starts true so the first ShowTips read computes a value.
        /// </summary>
        private bool _needReCheckTips = true;

        public bool NeedReCheckTips
        {
            get
            {
                return _needReCheckTips;
            }
            // Setting true also broadcasts UPDATA_RED_TIPS so listeners read ShowTips again.
            // Setting false, as the ShowTips getter does, raises nothing.
            set
            {
                _needReCheckTips = value;
                if (_needReCheckTips)
                {
                    DataUpdate(UPDATA_RED_TIPS);
                }
            }
        }

        /// <summary>
        /// Codes passed to DataUpdate so listeners know what changed. Here 1 comes from
        /// wingGetSuccsed, 2 from new info or updateData, 5 from wingEquipedSuccsed, 6 from a bless
        /// change, and 7 comes from WingControl when send states arrive.
        /// </summary>
        public readonly int UPDATE_CODE_1 = 1;
        public readonly int UPDATE_CODE_2 = 2;
        public readonly int UPDATE_CODE_3 = 3;
        public readonly int UPDATE_CODE_4 = 4;
        public readonly int UPDATE_CODE_5 = 5;
        public readonly int UPDATE_CODE_6 = 6;
        public readonly int UPDATE_CODE_7 = 7;

        public bool autoBuyItem_advanced = false;
        public bool notTipsAgain_advanced = false;
        public bool autoBuyItem_awaken = false;
        public bool notTipsAgain_awaken = false;

        public readonly int UPDATA_RED_TIPS = 100;

        public void updateData()
        {
            DataUpdate(UPDATE_CODE_2);
        }


        public List<uint> WingAdvancedIdList { get; private set; }

        public List<uint> WingChangeIdList { get; private set; }

        /// <summary>
        /// Rebuilds both lists on each call. Equipment rows with type 4 and subtype 1 go to
        /// WingAdvancedIdList. SysWingChangeVo ids go to WingChangeIdList, with duplicates skipped.
        /// </summary>
        public void InitConfig()
        {
            WingAdvancedIdList = new List<uint>();
            WingChangeIdList = new List<uint>();
            Dictionary<uint, object> obj = BaseDataMgr.instance.GetDicByType<SysEquipVo>();
            foreach (object value in obj.Values)
            {
                SysEquipVo equipSysVo = (SysEquipVo)value;
                if (equipSysVo.type == 4)
                {
                    if (equipSysVo.subtype == 1)
                    {
                        WingAdvancedIdList.Add((uint)equipSysVo.id);
                    }
                }
            }
            List<SysWingChangeVo> sysWingChangeList = BaseDataMgr.instance.GetDataListByType<SysWingChangeVo>();
            foreach (SysWingChangeVo value in sysWingChangeList)
            {
                if (!WingChangeIdList.Contains((uint)value.id))
                {
                    WingChangeIdList.Add((uint)value.id);
                }
            }
        }

        public WingInfoMsg_51_2 wingInfo { get; private set; }

        public void wingGetSuccsed()
        {
            DataUpdate(UPDATE_CODE_1);
        }

        public void wingEquipedSuccsed()
        {
            DataUpdate(UPDATE_CODE_5);
        }

        /// <summary>
        /// Updates the first entry whose key matches, or appends a new one when no key matches.
        /// wingInfo must already be loaded.
        /// </summary>
        public void updateWingBless(uint wingid, uint bless)
        {
            bool isNew = true;
            for (int i = 0; i < wingInfo.awakeBlessList.Count; i++)
            {
                if (wingid == wingInfo.awakeBlessList[i].key)
                {
                    wingInfo.awakeBlessList[i].val = bless;
                    isNew = false;
                    break;
                }

            }
            if (isNew)
            {
                var pk = new PKeyValue();
                pk.key = wingid;
                pk.val = bless;
                wingInfo.awakeBlessList.Add(pk);
            }
            DataUpdate(UPDATE_CODE_6);
        }

        /// <summary>
        /// Replaces the cached info entirely. Setting NeedReCheckTips raises UPDATA_RED_TIPS before
        /// UPDATE_CODE_2, so red-tip listeners hear first.
        /// </summary>
        public void updateWingInfo(WingInfoMsg_51_2 info)
        {
            wingInfo = info;
            NeedReCheckTips = true;
            DataUpdate(UPDATE_CODE_2);
        }



        /// <summary>
        /// 检查进阶图标提示
        /// </summary>
        public bool checkAdvancedRedTips()
        {
            WingInfoMsg_51_2 info = Singleton<WingMode>.Instance.wingInfo;
            // No tip until info has arrived and at least one wing is owned.
            if (info == null || info.growList.Count <= 0)
            {
                return false;
            }
            SysWingGrowVo nowData = BaseDataMgr.instance.GetDataById<SysWingGrowVo>(info.level);
            // A missing next-level row means the wing is at its top level, so there is nothing to
            // advance.
            SysWingGrowVo nextData = BaseDataMgr.instance.GetDataById<SysWingGrowVo>(info.level + 1u);
            if (nextData == null) 
            {
                return false;
            }
            // Wing level is capped at the player's level: a wing at 30 with a player at 30 gets no
            // tip.
            if (info.level >= MeVo.instance.Level)
            {
                return false;
            }
            // The first three growAdd entries are compared with the current level's hp, att and
            // def, in that order; later entries are ignored. If none is below its cap, for example
            // 100, 50, 20 against 100, 50, 20, the tip shows without any cost check. If any is
            // below its cap, the code goes on to the cost check.
            if (info.growAdd.Count > 0)
            {
                bool caiLiang = false;
                for (int i = 0; i < info.growAdd.Count; i++)
                {
                    switch (i)
                    {
                        case 0:
                            if (info.growAdd[i] < nowData.hp)
                            {
                                caiLiang = true;
                            }
                            break;
                        case 1:
                            if (info.growAdd[i] < nowData.att)
                            {
                                caiLiang = true;
                            }
                            break;
                        case 2:
                            if (info.growAdd[i] < nowData.def)
                            {
                                caiLiang = true;
                            }
                            break;
                        default:
                            break;
                    }
                }
                if (!caiLiang)
                {
                    return true;
                }
            }
            // The cost string gives the item id at index 0 and the required count at index 1. The
            // tip shows only when both gold and that item's bag count are enough.
            int[] costArr = StringUtils.GetStringToInt(nowData.goods);
            SysItemVo itemInfo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)costArr[0]);
            int count = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag((uint)itemInfo.id);
            if (nowData.gold <= MeVo.instance.gold && costArr[1] <= count)
            {
                return true;
            }
            return false;

        }

        /// <summary>
        /// 检查翅膀洗炼图标提示
        /// </summary>
        public bool checkAwakenRedTips()
        {
            // True as soon as any owned wing can be awakened, checked in growList order.
            if (wingInfo.growList.Count <= 0)
            {
                return false;
            }

            foreach (PKeyValue ownWing in wingInfo.growList)
            {
                if (checkWingCanWaken(ownWing.key))
                {
                    return true;
                }
            }
            return false;

        }

        /// <summary>
        /// 检查某个翅膀是否可以觉醒
        /// </summary>
        /// <param name="wingId"></param>
        /// <returns></returns>
        public bool checkWingCanWaken(uint wingId)
        {
            // Unowned wings cannot be awakened. For owned ones the entry's val is used as the
            // current star.
            PKeyValue wingInfo = Singleton<WingMode>.Instance.FindOwnWing(wingId);
            byte star = 0;
            if (wingInfo != null)
            {
                star = (byte)wingInfo.val;
            }
            else
            {
                return false;
            }
            SysWingAwakeVo nowData = BaseDataMgr.instance.GetWingAwakenVo(wingId, star);
            int[] attArr = StringUtils.GetStringToInt(nowData.att);
            // Rows are keyed by wing id and star. A missing row for the next star means the wing
            // is at its top star.
            SysWingAwakeVo nextData = BaseDataMgr.instance.GetWingAwakenVo(wingId, (byte)(star + 1));
            if (nextData == null)
            {
                return false;
            }
            // Only the item count is checked here, against index 1 of the current star's cost.
            int[] costArr = StringUtils.GetStringToInt(nowData.goods);
            SysItemVo itemInfo = BaseDataMgr.instance.GetDataById<SysItemVo>((uint)costArr[0]);
            int count = Singleton<Com.Game.Module.Role.GoodsMode>.Instance.getGoodsCountInBag((uint)itemInfo.id);
            if (count >= costArr[1])
            {
                return true;
            }
            return false;

        }

        /// <summary>
        /// Returns 0 both for star 0 and for a wing that is not owned.
        /// </summary>
        public byte GetWingStar(uint wingId)
        {
            PKeyValue wingInfo = FindOwnWing(wingId);
            if (wingInfo != null)
            {
                return (byte)wingInfo.val;
            }
            return 0;
        }


        /// <summary>
        /// Linear search over growList, whose entries hold a wing id as key. Returns null before
        /// info arrives or when the wing is not owned.
        /// </summary>
        public PKeyValue FindOwnWing(uint wingId)
        {
            if (wingInfo == null)
            {
                return null;
            }
            foreach (PKeyValue ownWing in wingInfo.growList)
            {
                if (wingId == ownWing.key)
                {
                    return ownWing;
                }
            }
            return null;
        }

        /// <summary>
        /// The stored value is divided by 100, so 250 gives 2.5. An unknown wing or missing info
        /// gives 0.
        /// </summary>
        public float FindWingBless(uint wingId)
        {
            if (wingInfo == null)
            {
                return 0;
            }
            foreach (PKeyValue blessInfo in wingInfo.awakeBlessList)
            {
                if (wingId == blessInfo.key)
                {
                    return blessInfo.val/100f;
                }
            }
            return 0;
        }

        public bool FindOwnWingAll(uint wingId)
        {
            SysEquipVo equipSysVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(wingId);
            if (equipSysVo == null)
            {
                return false;
            }
            // Subtype 1 wings count as owned when found in growList, and subtype 2 wings when
            // listed in changeList. Other subtypes and unknown ids give false.
            if (equipSysVo.subtype == 1)
            {
                return Singleton<WingMode>.Instance.FindOwnWing(wingId) != null;
            }
            else if (equipSysVo.subtype == 2)
            {

                return wingInfo.changeList.Contains(wingId);
            }
            return false;
        }

        /// <summary>
        /// Only state 2 counts as claimable; an id absent from the dictionary gives false.
        /// </summary>
        public bool CheckSendWingCanGet(int id)
        {
            if (SendWingStateDic.ContainsKey((uint)id))
            {
                return SendWingStateDic[(uint)id] == 2;
            }
            return false;

        }

        /// <summary>
        /// Returns the first key, in the dictionary's enumeration order, whose state is anything
        /// other than 3. Returns -1 for a null or empty dictionary or when every state is 3.
        /// </summary>
        public int getCanGetWingID()
        {
            if (SendWingStateDic == null)
            {
                return -1;
            }
            foreach (uint key in SendWingStateDic.Keys)
            {
                uint wingInfo = SendWingStateDic[key];
                if (wingInfo != 3)
                {
                    return (int)key;
                }
            }
            return -1;

        }

        /// <summary>
        /// The first key whose state is 1 or 2 decides the result. A state 1 met first gives false
        /// even if a later wing has state 2.
        /// </summary>
        public bool GetWingSendRed()
        {
            if (SendWingStateDic == null)
            {
                return false;
            }
            foreach (uint key in SendWingStateDic.Keys)
            {
                uint wingInfo = SendWingStateDic[key];
                if (wingInfo == 1)
                {
                    return false;
                }
                else if (wingInfo == 2) 
                {
                    return true;
                }
            }
            return false;

        }


        /// <summary>
        /// 翅膛发放条件
        /// </summary>
        public Dictionary<uint, uint> SendWingStateDic = new Dictionary<uint, uint>();

        /// <summary>
        /// Each row is read as [type, value], and the rows are ORed: the first row whose check
        /// passes returns true. Unknown types are skipped, and an empty array gives false.
        /// </summary>
        public bool MeetSendWingCondition(int[][] condition)
        {
            for (int i = 0; i < condition.Length; i++)
            {
                int type = condition[i][0];
                int value = condition[i][1];
                switch (type)
                {
                    case 1://角色达到所需等级
                        if (MeVo.instance.Level >= value)
                        {
                            return true;
                        }
                        break;
                    // True when the current server day differs from the registration day,
                    // comparing both day of year and year; the row's value is not used.
                    case 2://新服
                        DateTime time = TimeUtil.GetTime(ServerTime.Instance.Timestamp);
                        DateTime regTime = TimeUtil.GetTime(MeVo.instance.regTime);
                        bool isSame = time.DayOfYear != regTime.DayOfYear || time.Year != regTime.Year;
                        if (isSame)
                        {
                            return true;
                        }
                        break;
                    case 3://vip
                        // Compares the VIP level with DifferentManager's threshold instead of the
                        // row's value.
                        if (MeVo.instance.vip >= DifferentManager.instance.WingGetLevel())
                        {
                            return true;
                        }
                        break;
                    case 4://关卡开启
                        // Compares the cached wing level with value, so wingInfo must be loaded.
                        if (Singleton<WingMode>.Instance.wingInfo.level >= value)
                        {
                            return true;
                        }
                        break;
                }
            }

            return false;
        }

        /// <summary>
        /// Builds a display-only goods record with a count of 1 and a single PEquip. The PEquip
        /// takes its color from the equipment config and its three wing attributes from the
        /// SysWingGrowVo row for lv, level 0 by default.
        /// </summary>
        public PGoods CreateSimpleWing(uint goodsId, uint lv = 0)
        {
            SysEquipVo data = BaseDataMgr.instance.GetDataById<SysEquipVo>(goodsId);
            PGoods goodsInfo = new PGoods();
            goodsInfo.goodsId = goodsId;
            goodsInfo.pos = 9;
            goodsInfo.count = 1;
            PEquip equipdata = new PEquip();
            equipdata.color = (byte)data.color;
            SysWingGrowVo wingVo = BaseDataMgr.instance.GetDataById<SysWingGrowVo>(lv);
            PKeyValue pkv = new PKeyValue();
            // Attribute keys 1, 3 and 4 carry hp, att and def. The same three numbers feed the
            // fight point dictionary below.
            pkv.key = 1;
            pkv.val = (uint)wingVo.hp;
            PKeyValue pkv1 = new PKeyValue();
            pkv1.key = 3;
            pkv1.val = (uint)wingVo.att;
            PKeyValue pkv2 = new PKeyValue();
            pkv2.key = 4;
            pkv2.val = (uint)wingVo.def;
            equipdata.wingAttr.Add(pkv);
            equipdata.wingAttr.Add(pkv1);
            equipdata.wingAttr.Add(pkv2);
            goodsInfo.equip.Add(equipdata);

            Dictionary<Assets.Scripts.com.game.consts.PropertyConst, int> dic = new Dictionary<Assets.Scripts.com.game.consts.PropertyConst, int>();
            dic.Add(Assets.Scripts.com.game.consts.PropertyConst.hp, (int)pkv.val);
            dic.Add(Assets.Scripts.com.game.consts.PropertyConst.att, (int)pkv1.val);
            dic.Add(Assets.Scripts.com.game.consts.PropertyConst.def, (int)pkv2.val);
            // The fight point is computed from the same hp, att and def values, so the tip's power
            // matches the attributes shown.
            equipdata.fightPoint = GoodsConst.CalcFightPoint(dic);
            return goodsInfo;
        }
    }
}

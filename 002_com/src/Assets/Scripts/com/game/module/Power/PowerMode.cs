/*
 * Holds the client's power data: the bag as a list sorted by category, quality and color, and the
 * blood slots as seven heroes keyed 1 to 7. Each hero has five slots, indexed by a power's config
 * type minus one. PowerControl feeds it full lists, partial updates and removals, and each change
 * raises an update code that views listen to. It also answers lookups by config id or instance id,
 * sums slot fight values, and counts suit pieces. It computes the red-dot state, which stays
 * cached until NeedReCheckTips is set again.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using Proto;

namespace Assets.Scripts.com.game.module.Power
{
    class PowerMode : global::com.game.module.test.BaseMode<PowerMode>
    {
        private bool _isShowTips;
        private bool _needReCheckTips = true;

        public bool NeedReCheckTips
        {
            get { return _needReCheckTips; }
            set { _needReCheckTips = value; }
        }

        public override bool ShowTips
        {
            get
            {
                // Recomputes only when marked stale, so repeated reads between server updates
                // reuse the last checkPowerTips result.
                if (NeedReCheckTips)
                {
                    _isShowTips = checkPowerTips();
                    NeedReCheckTips = false;
                }
                return _isShowTips;
            }
        }

        /// <summary>
        /// Codes passed to DataUpdate: 1 means the bag changed, 2 the blood slots changed, 4 a
        /// single embed succeeded, and 5 a one-key embed succeeded. UPDATE_ADD_ITEM carries the
        /// list of added powers.
        /// </summary>
        public readonly int UPDATE_CODE_1 = 1;
        public readonly int UPDATE_CODE_1_2 = 2;
        public readonly int UPDATE_CODE_4 = 4;
        public readonly int UPDATE_CODE_5 = 5;

        public readonly int UPDATE_ADD_ITEM = 520;


        private List<PCustomDataType.PPower> _bagList = new List<PCustomDataType.PPower>();
        /// <summary>
        /// Returns the held list itself, so callers that edit it change PowerMode's state; every
        /// bag update here re-sorts it with PowerSort.
        /// </summary>
        public List<PCustomDataType.PPower> bagList
        {
            get
            {
                return _bagList;
            }
            private set
            {
                _bagList = value;
            }
        }

        /// <summary>
        /// 血槽信息
        /// </summary>
        private Dictionary<uint, List<PCustomDataType.PPower>> _booldPowerDic;
        /// <summary>
        /// Built on first read, so slots exist before any data arrives: keys 1 to 7, each a list of
        /// five entries, with null meaning an empty slot.
        /// </summary>
        public Dictionary<uint, List<PCustomDataType.PPower>> booldPowerDic
        {
            get
            {
                if (!hadInitDic)
                {
                    InitBooldPowerDic();
                }
                return _booldPowerDic;
            }
        }
        private bool hadInitDic = false;
        private void InitBooldPowerDic()
        {
            _booldPowerDic = new Dictionary<uint, List<PCustomDataType.PPower>>();
            for (uint i = 0; i < 7; i++)
            {
                uint id = i + 1;
                List<PCustomDataType.PPower> list = new List<PCustomDataType.PPower>();
                for (int j = 0; j < 5; j++)
                {
                    list.Add(null);
                }
                _booldPowerDic.Add(id, list);
            }
            hadInitDic = true;
        }


        public void UpdateAllBagData(List<PCustomDataType.PPower> dataList)
        {
            // The received list itself becomes the bag and is then sorted in place.
            _bagList = dataList;
            _bagList.Sort(PowerSort);
            DataUpdate(UPDATE_CODE_1);
        }

        private int PowerSort(PCustomDataType.PPower a, PCustomDataType.PPower b)
        {
            SysPower datA = BaseDataMgr.instance.GetDataById<SysPower>(a.powerId);
            SysPower datB = BaseDataMgr.instance.GetDataById<SysPower>(b.powerId);

            int typeA = 0;
            if (isPowerItem(datA))
            {
                typeA = 1;
            }
            else if (isDeDris(datA))
            {
                typeA = 2;
            }
            else if (isExpItem(datA))
            {
                typeA = 3;
            }

            int typeB = 0;
            if (isPowerItem(datB))
            {
                typeB = 1;
            }
            else if (isDeDris(datB))
            {
                typeB = 2;
            }
            else if (isExpItem(datB))
            {
                typeB = 3;
            }

            // Category sorts ascending: types 6 to 10 match no category, get 0 and come first,
            // followed by types up to 5, then 11 to 15, then above 15. Quality and color then sort
            // descending. E.g. type 2 quality 3 against type 12 quality 5 gives -10000 + 200 =
            // -9800 plus the color term, so the type 2 power comes first. The weights keep this
            // order while quality and color differences stay below 100.
            return (typeA - typeB) * 10000 + (datB.quality - datA.quality) * 100 + (datB.color - datA.color);
        }

        public bool isPowerItem(SysPower power)
        {
            return power.type <= 5;
        }

        public bool isDeDris(SysPower power)
        {
            return power.type <= 15 && power.type >= 11;
        }

        public bool isExpItem(SysPower power)
        {
            return power.type > 15;
        }

        public void UpdateBloodPower(List<PCustomDataType.PPower> dataList)
        {
            foreach (var power in dataList)
            {
                var data = BaseDataMgr.instance.GetDataById<SysPower>(power.powerId);
                // repos is the hero key 1 to 7, and any other value throws on the dictionary
                // lookup. Only types 1 to 5 fit a slot; higher types give an index of 5 or more
                // and are skipped. Slots absent from the list keep their previous value.
                var index = power.repos;
                var boldIndex = data.type - 1;
                if (boldIndex < this.booldPowerDic[index].Count)
                {
                    this.booldPowerDic[index][boldIndex] = power;
                }
            }
            DataUpdate(UPDATE_CODE_1_2);
        }

        public void UpdatePartData(List<PCustomDataType.PPower> dataList)
        {
            bool hadUpdateBag = false;
            bool hadUpateBloodPower = false;

            
            // Pairs of config id and amount added, sent with UPDATE_ADD_ITEM. A count going from 3
            // to 5 records 2, a new entry records its whole count, and a decrease records nothing,
            // so the uint subtraction never goes below zero.
            List<uint[]> statisticList = new List<uint[]>();
            foreach (var power in dataList)
            {
                //更新能量放入背包
                if (power.repos == 0)
                {
                    hadUpdateBag = true;
                    // Bag entries are matched by instance id, not by config id; -1 means the entry
                    // is new and is appended.
                    int index = GetBagPowerIndexById(power.id);
                    if (index >= 0)
                    {
                        //添加了道具
                        if (power.count > bagList[index].count)
                        {
                            statisticList.Add(new uint[]{ power.powerId, power.count - bagList[index].count });
                        }
                        if (power.count == 0)
                        {
                            // A count of 0 removes the entry; otherwise the server's entry
                            // replaces the one held.
                            bagList.RemoveAt(index);
                        }
                        else
                        {
                            bagList[index] = power;
                        }
                    }
                    else
                    {
                        //添加了道具
                        statisticList.Add(new uint[]{ power.powerId, power.count });
                        bagList.Add(power);
                    }
                }
                else
                {
                    //更新血槽
                    hadUpateBloodPower = true;
                    var data = BaseDataMgr.instance.GetDataById<SysPower>(power.powerId);
                    var index = power.repos;
                    var boldIndex = data.type - 1;
                    // Same slot rule as UpdateBloodPower, except that a count of 0 empties the
                    // slot.
                    if (boldIndex < this.booldPowerDic[index].Count)
                    {
                        if (power.count == 0)
                        {
                            this.booldPowerDic[index][boldIndex] = null;
                        }
                        else
                        {
                            this.booldPowerDic[index][boldIndex] = power;
                        }
                    }
                }
            }

            // Sorting happens once after all entries; UPDATE_ADD_ITEM fires whenever the bag was
            // touched, even with an empty list.
            if (hadUpdateBag)
            {
                _bagList.Sort(PowerSort);
                DataUpdate(UPDATE_CODE_1);
                DataUpdateWithParam(UPDATE_ADD_ITEM, statisticList);
            }
            if (hadUpateBloodPower)
            {
                DataUpdate(UPDATE_CODE_1_2);
            }
        }

        public void DeletePowerData(PowerRemoveMsg_56_3 msg)
        {
            bool hadUpdateBag = false;
            bool hadUpateBloodPower = false;
            //更新背包
            if (msg.repos == 0)
            {
                hadUpdateBag = true;
                for (int i = 0; i < msg.list.Count; i++)
                {
                    // Walks backwards so RemoveAt does not skip the next entry, and removes every
                    // entry with the id, not just the first.
                    for (int j = bagList.Count - 1; j >= 0; j--)
                    {
                        if (bagList[j].id == msg.list[i])
                        {
                            bagList.RemoveAt(j);
                        }
                    }
                }
                DataUpdate(UPDATE_CODE_1);
            }
            else
            {
                hadUpateBloodPower = true;
                //更新血槽
                for (int i = 0; i < msg.list.Count; i++)
                {
                    // Each id is searched across all heroes' slots.
                    this.RemoveBloodPowerById(msg.list[i]);
                }
            }
            if (hadUpdateBag)
            {
                _bagList.Sort(PowerSort);
                DataUpdate(UPDATE_CODE_1);
            }
            if (hadUpateBloodPower)
            {
                DataUpdate(UPDATE_CODE_1_2);
            }
        }

        public void embedSucced()
        {
            DataUpdate(UPDATE_CODE_4);
        }

        public void embedAllSucced()
        {
            DataUpdate(UPDATE_CODE_5);
        }

        public PCustomDataType.PPower GetBagPowerByPowerId(uint powerId)
        {
            foreach (var power in bagList)
            {
                // Matches the config id and returns the first such entry, or null.
                if (power.powerId == powerId)
                {
                    return power;
                }
            }
            return null;
        }

        public PCustomDataType.PPower GetBagPowerById(uint id)
        {
            foreach (var power in bagList)
            {
                if (power.id == id)
                {
                    return power;
                }
            }
            return null;
        }

        public int GetBagPowerIndexById(uint id)
        {
            for (int i = 0; i < bagList.Count; i++)
            {
                if (bagList[i].id == id)
                {
                    return i;
                }
            }
            return -1;
        }

        public PCustomDataType.PPower GetBloodPowerById(uint id)
        {
            foreach (var list in this.booldPowerDic.Values)
            {
                foreach (var v in list)
                {
                    if (v != null && v.id == id)
                    {
                        return v;
                    }
                }
            }
            return null;
        }

        private void RemoveBloodPowerById(uint id)
        {
            foreach (var list in this.booldPowerDic.Values)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i] != null && list[i].id == id)
                    {
                        list[i] = null;
                    }
                }
            }
        }

        /// <summary>
        /// Empty slots are skipped; the sum is a uint.
        /// </summary>
        public uint GetBooldPowerTotalValue()
        {
            uint sum = 0;
            foreach (var list in this.booldPowerDic.Values)
            {
                foreach (var power in list)
                {
                    if (power == null)
                    {
                        continue;
                    }
                    sum += power.fight;
                }
            }
            return sum;
        }

        /// <summary>
        /// 计算英雄达成的套装数量
        /// </summary>
        public int CalcSuitAchieveCount(uint suitId, uint booldId)
        {
            var data = BaseDataMgr.instance.GetDataById<SysPowerSuit>(suitId);
            int[] groupList = StringUtils.GetStringToInt(data.group);
            var ids = GetBloodEmbedIdList(booldId);
            int count = 0;
            for (int i = 0; i < groupList.Length; i++)
            {
                if (ids.Contains((uint)groupList[i]))
                {
                    count++;
                    // Each matched piece is removed from the hero's list, so one embedded power
                    // counts once; e.g. group 101,102,101 with 101 and 102 embedded gives 2.
                    ids.Remove((uint)groupList[i]);
                }
            }
            return count;
        }

        public List<uint> GetBloodEmbedIdList(uint booldId)
        {
            // Reads the singleton's slot table; a hero key outside 1 to 7 throws.
            List<PCustomDataType.PPower> bloodList = Singleton<PowerMode>.Instance.booldPowerDic[booldId];

            List<uint> list = new List<uint>();
            foreach (var power in bloodList)
            {
                if (power != null)
                {
                    list.Add(power.powerId);
                }
            }
            return list;
        }

        /// <summary>
        /// 检测英雄能量相关的红点数据
        /// </summary>
        public bool checkPowerTips()
        {
            // Heroes 1 to 7 are checked against open-state ids 77 to 83; locked heroes never raise
            // the red dot, and the first hero that can embed ends the search.
            for (uint i = 1; i <= 7; i++)
            {
                //这个英雄还没有解锁
                if (!OpenLevelLimitManager.CheckOpenState(77 + (int)i - 1))
                {
                    continue;
                }
                //这个英雄该孔位有空余位
                if (bloodCanEmbed(i))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 光孔位有位置，背包中
        /// </summary>
        public bool bloodCanEmbed(uint booldId)
        {
            var list = booldPowerDic[booldId];
            // Slot i takes powers of config type i + 1, so an empty slot needs a bag power of
            // exactly that type; types 11 to 15 never match.
            for (int i = 0; i < 5; i++)
            {
                if (list[i] == null)
                {
                    if (powerHoleCanEmbed(i + 1))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 共能量部位,背包中是否有能量可以镶嵌
        /// </summary>
        public bool powerHoleCanEmbed(int holeIndex)
        {
            foreach (var p in bagList)
            {
                var pData = BaseDataMgr.instance.GetDataById<SysPower>(p.powerId);
                // One matching bag power is enough; powers with no config row are skipped.
                if (pData != null && pData.type == holeIndex)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 能量升级，升级需要的经验
        /// </summary>
        public int getPowerUpLvNeedExp(int curLv, uint powerId)
        {
            SysPower data = BaseDataMgr.instance.GetDataById<SysPower>(powerId);
            SysPowerGrowUp data2 = BaseDataMgr.instance.GetDataById<SysPowerGrowUp>((uint)curLv);
            if (data != null && data2 != null)
            {
                // Integer division: a level row with exp 250 and a ratio of 120 gives 250 * 120 /
                // 100 = 300. A missing config row on either side returns 0.
                return data2.exp * data.exp_ratio / 100;
            }
            return 0;
        }
    }
}

using System.Collections.Generic;
using com.game.vo;
using Proto;
using com.game.module.test;

using System;
using com.game.manager;
using com.game.data;


namespace Com.Game.Module.Trump
{
    /// <summary>
    /// Holds one team layout: a grid of slots, each holding a spirit treasure and its trumps, plus
    /// the hp values and other players' trump data that came with it. The query methods walk every
    /// slot in group order and then set order. clone copies the grid for editing, while covent
    /// flattens it into a single list of slots.
    /// </summary>
    public class LingBaoGroupVO
    {
        //虚拟灵宝组
        public List<List<LingBaoGroupItemVO>> group;
        public Dictionary<uint, uint> hpData; //hp数据
        public Dictionary<uint, PCustomDataType.PTrump> theirTrumpDic; //别人天赋数据
        public TRUMP_GROUP_TYPE groupType;

        public LingBaoGroupVO()
        {
        }

        /// <summary>
        /// Returns true if any slot's trump list contains the id. Spirit treasure ids are not
        /// checked.
        /// </summary>
        public bool CheckTrumpByID(uint id)
        {
            foreach (List<LingBaoGroupItemVO> g in group)
            {
                foreach (LingBaoGroupItemVO s in g)
                {
                    if (s.trumpIDList.IndexOf(id) != -1)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true once any slot holds a spirit treasure with an id above 0. It returns false
        /// when all four slots are empty.
        /// </summary>
        public bool CheckContainPet()
        {
            foreach (List<LingBaoGroupItemVO> g in group)
            {
                foreach (LingBaoGroupItemVO s in g)
                {
                    if (s.lingbaoID > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// List.Remove takes out only the first matching id in each slot's list.
        /// </summary>
        public void RemoveTrumpID(uint id)
        {
            foreach (List<LingBaoGroupItemVO> g in group)
            {
                foreach (LingBaoGroupItemVO s in g)
                {
                    s.trumpIDList.Remove(id);
                }
            }
        }

        /// <summary>
        /// Empty slots are included as 0, so each position in the result matches the flat index
        /// from GetGroupIndex.
        /// </summary>
        public List<uint> GetLingBaoIDList()
        {
            List<uint> lingBaoIDList = new List<uint>();
            foreach (List<LingBaoGroupItemVO> g in group)
            {
                foreach (LingBaoGroupItemVO s in g)
                {
                    lingBaoIDList.Add(s.lingbaoID);
                }
            }
            return lingBaoIDList;
        }

        public List<LingBaoGroupItemVO> GetLingBaoVOList()
        {
            List<LingBaoGroupItemVO> rspList = new List<LingBaoGroupItemVO>();
            foreach (List<LingBaoGroupItemVO> g in group)
            {
                foreach (LingBaoGroupItemVO s in g)
                {
                    rspList.Add(s);
                }
            }
            return rspList;
        }

        /// <summary>
        /// Builds one combined TrumpVo for each occupied slot from that slot's spirit treasure and
        /// trumps, all looked up in the NORMAL data. The list is cleared before each slot, so every
        /// call sees only that slot's entries.
        /// </summary>
        public List<TrumpVo> GetZiFuLingBaoList()
        {
            List<TrumpVo> rspList = new List<TrumpVo>();
            List<PCustomDataType.PTrump> ptrumpList = new List<PCustomDataType.PTrump>();
            foreach (List<LingBaoGroupItemVO> g in group)
            {
                foreach (LingBaoGroupItemVO s in g)
                {
                    if (s.lingbaoID <= 0)
                    {
                        continue;
                    }
                    ptrumpList.Clear();
                    ptrumpList.Add(Singleton<TrumpChoiceMode>.Instance.getPTrumpById(s.lingbaoID, TRUMP_GROUP_TYPE.NORMAL));
                    foreach (uint id in s.trumpIDList)
                    {
                        ptrumpList.Add(Singleton<TrumpChoiceMode>.Instance.getPTrumpById(id, TRUMP_GROUP_TYPE.NORMAL));
                    }
                    rspList.Add(TrumpLogic.GeneralActiveTrumpVo(ptrumpList));
                }
            }
            return rspList;
        }

        public bool isHaveNullHpLingBao()
        {
            foreach (List<LingBaoGroupItemVO> g in group)
            {
                foreach (LingBaoGroupItemVO s in g)
                {
                    // Spirit treasures with no hp entry do not count. Only a recorded value of
                    // exactly 0 does.
                    if (hpData != null && hpData.ContainsKey(s.lingbaoID) && hpData[s.lingbaoID] == 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        //把所有灵宝放到一个Item里面
        public LingBaoGroupVO covent()
        {
            LingBaoGroupVO rsp = new LingBaoGroupVO();
            rsp.hpData = hpData;
            rsp.theirTrumpDic = theirTrumpDic;
            rsp.groupType = groupType;
            rsp.group = new List<List<LingBaoGroupItemVO>>();
            List<LingBaoGroupItemVO> newSet = new List<LingBaoGroupItemVO>();
            foreach (List<LingBaoGroupItemVO> g in group)
            {
                foreach (LingBaoGroupItemVO s in g)
                {
                    newSet.Add(s);
                }
            }
            rsp.group.Add(newSet);
            return rsp;
        }

        /// <summary>
        /// The grid lists are new, and each item is copied through its own clone. hpData and
        /// theirTrumpDic are still shared with the original, so an edit to either one shows up in
        /// both.
        /// </summary>
        public LingBaoGroupVO clone()
        {
            LingBaoGroupVO rsp = new LingBaoGroupVO();
            rsp.hpData = hpData;
            rsp.theirTrumpDic = theirTrumpDic;
            rsp.groupType = groupType;
            rsp.group = new List<List<LingBaoGroupItemVO>>();
            foreach (List<LingBaoGroupItemVO> g in group)
            {
                List<LingBaoGroupItemVO> newSet = new List<LingBaoGroupItemVO>();
                foreach (LingBaoGroupItemVO s in g)
                {
                    newSet.Add(s.clone());
                }
                rsp.group.Add(newSet);
            }
            return rsp;
        }

    }
}

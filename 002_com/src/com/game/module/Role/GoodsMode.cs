/*
 * Holds the player's bag as goodsList and answers queries over it. These include lookups by stack
 * id or template id, filters by item type, subtype or bag tab, per-template counts, and
 * strengthening checks on equipment stacks. Server changes arrive through UpdateGoodsInfo and
 * DeleteGoods. Both edit goodsList, mark which item categories were touched, pass those flags to
 * checkOtherModeUpdate so other modes recheck their tips, and then fire UPDATE_GOODS through
 * DataUpdate. Bag order comes from CompareByIdFunc, which ranks stacks by a type-based weight and
 * then by template id; GetPGoodsByCategory and UpdateGoodsInfo sort goodsList in place with it.
 */
using System.Collections.Generic;
using Assets.Scripts.com.game.module.Alchemy.Medicine;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.Public.Message;
using com.game.utils;
using com.game.vo;
using Proto;
using System;
using com.u3d.bases.debug;
using Assets.Scripts.com.game.module.Alchemy.Wing;
using Com.Game.Module.Trump;
using Proto;
using com.net;
using com.game.module.test;
using com.game.module.SystemData;
using Assets.Scripts.com.game.module.Alchemy;
using Com.Game.Module.Waiting;
using Assets.Scripts.com.game.module.Alchemy.Polish;
using Assets.Scripts.com.game.module.Alchemy.Refine;

namespace Com.Game.Module.Role {
    public class GoodsMode : BaseMode<GoodsMode> {
        /// <summary>
        /// Template ids below this value count as equipment in GetEquipListInBag.
        /// </summary>
        public readonly uint GoodsId = 100000;
        public readonly uint RefineGoodsId = 113758;
        public uint mergeGoodsId;

        /// <summary>
        /// The values are compared with SysItemVo.type. Members without an explicit value follow
        /// the previous one, so Recovery is 2 up to Medicine at 7.
        /// </summary>
        public enum GoodsType {
            GiftBag = 1,
            Recovery,
            Rune,
            Material,
            Fabao,
            Consumable,
            Medicine,
            Tile = 11,
            Other = 18,
			Plant=21,
			Expire = 30,
            ActExchange=50,
            Money = 99,
            MaxFlag = 100
        }

        /// <summary>
        /// The bag tabs understood by GetPGoodsByCategory.
        /// </summary>
        public enum BagCategory {
            All,
            FabaoDebris,
            Materials,
            Rune,
            Consumable,
            MaxFlag
        }

        /// <summary>
        /// Returned by GetReposById and checked in DeleteGoods. Only this repository maps to
        /// goodsList.
        /// </summary>
        public readonly byte GOODS_REPOS = 1;

        public readonly byte EQUIP_REPOS = 2;

        public List<PCustomDataType.PGoods> goodsList = new List<PCustomDataType.PGoods>();

        public List<PCustomDataType.PGoods> SmeltGoodsList = new List<PCustomDataType.PGoods>();

        /// <summary>
        /// Event codes passed to DataUpdate so listeners can tell which part of the bag changed.
        /// </summary>
        public readonly int UPDATE_GOODS = 1;
        public readonly int UPDATE_EQUIP = 2;
        public readonly int UPDATE_RUNE = 3;
        public readonly int UPDATE_GRID = 4;
        public readonly int UPDATE_PET_GOODS = 5;
        public readonly int UPDATE_MEDICINE = 7;
        public readonly int UPDATE_ADD_GOODS = 8;
        public readonly int UPDATA_COMBINE = 9;
        public readonly int UPDATE_QUICK_BUY = 12;

        /// <summary>
        /// Used as indexes into the flag arrays built in UpdateGoodsInfo and DeleteGoods. MaxFlag
        /// sets the size of those arrays.
        /// </summary>
        public enum UpdateCode {
            Update_Category_All,
            Update_Category_Fabao,
            Update_Category_Materials,
            Update_Category_Rune,
            Update_Category_Medicine,
            Update_Category_Consumable,
            Update_Category_Other,
            MaxFlag
        };

        /// <summary>
        /// 强化，3超顶级了,2装备等级超过强化限制
        /// </summary>
        public int IsStren(uint uid)
        {
            SysStrenthVo svo = GetStrenCost(uid);
            // The top limit is checked first, so an item that is both at its cap and at the
            // player's level returns 3. A return of 0 means neither limit is reached.
            if (this.IsStrenTop(uid)) return 3;
            else if (this.IsStrenOverLvl(uid)) return 2;
            else return 0;
        }

        public bool IsStrenOverLvl(uint uid)
        {
            // Expects the stack to be in goodsList with at least one equip entry, and reads only
            // the first entry's strength. Strength is capped by player level: at level 40, a
            // strength of 40 already counts as over.
            PCustomDataType.PGoods item = GetPGoodsById(uid);
            int stren =item.equip[0].stren;
            return stren >= MeVo.instance.Level;
        }

        public bool IsStrenTop(uint uid)
        {
            PCustomDataType.PGoods item = GetPGoodsById(uid);
            // The cap is max_stren from the equipment row looked up by the stack's template id.
            SysEquipVo svo = BaseDataMgr.instance.GetDataById<SysEquipVo>(item.goodsId);
            int stren = item.equip[0].stren;

            return stren >= svo.max_stren;
        }

        public bool IsAffordStren(uint uid)
        {
            SysStrenthVo svo = GetStrenCost(uid);

            return false;
        }

        public SysStrenthVo GetStrenCost(uint uid)
        {
            PCustomDataType.PGoods item = GetPGoodsById(uid);
            SysStrenthVo vo = null;
            if (item.equip.Count > 0)
            {
                // Cost rows are keyed by the next strength level, truncated to a byte. Example:
                // strength 4 looks up row 5. The method returns null when the stack has no equip
                // entry.
                vo = BaseDataMgr.instance.GetDataById<SysStrenthVo>((byte)(item.equip[0].stren+1));
                return vo;
            }

            return null;
        }

        public int GetReposById(uint uid)
        {
            // Returns GOODS_REPOS (1) when the stack id is in goodsList, and 0 otherwise.
            foreach (PCustomDataType.PGoods pForge in goodsList)
            {
                if (pForge.id == uid)
                {
                    return GOODS_REPOS;
                }
            }

            return 0;
        }

        public List<PCustomDataType.PGoods> GetSmeltGemListByGoodsId(uint goodsId) {
            List<PCustomDataType.PGoods> list = new List<PCustomDataType.PGoods>();
            SysEquipVo svo = BaseDataMgr.instance.GetDataById<SysEquipVo>(goodsId);
            if (svo != null) {
                // gem_type is a comma-separated list of subtypes. Each part goes through
                // int.Parse, which throws on non-numeric text.
                string[] types = StringUtils.SplitVoString(svo.gem_type, ",");
                List<int> typesList = new List<int>();
                foreach (string type in types) {
                    typesList.Add(int.Parse(type));
                }
                foreach (PCustomDataType.PGoods pForge in goodsList) {
                    SysItemVo goodsvo = BaseDataMgr.instance.GetDataById<SysItemVo>(pForge.goodsId);
                    if (goodsvo != null) {
                        // Type 3 is GoodsType.Rune. A stack qualifies when its subtype appears in
                        // the equipment's gem_type list.
                        if (goodsvo.type == 3 && typesList.Contains(goodsvo.subtype)) {
                            list.Add(pForge);
                        }
                    }
                }
            }

            return list;
        }

        public List<PCustomDataType.PGoods> GetSmeltGemListById(uint uid) {
        	
            // Resolves the stack to its equipment template and delegates to the template-based
            // lookup.
            PCustomDataType.PGoods ppoods = GetPGoodsById(uid);
            SysEquipVo vo = BaseDataMgr.instance.GetDataById<SysEquipVo>(ppoods.goodsId);
            return GetSmeltGemListByGoodsId((uint)vo.id);
        }

        public List<PCustomDataType.PGoods> GetEquipListInBag() {
            List<PCustomDataType.PGoods> result = new List<PCustomDataType.PGoods>();
            foreach (PCustomDataType.PGoods pp in goodsList) {
                // Ordering here is by template id alone, using the GoodsId threshold.
                if (pp.goodsId < GoodsId) {
                    result.Add(pp);
                }
            }
            return result;
        }

        public bool IsEquipIdExist(uint uid) {
            return !(GetPGoodsById(uid) == null);
        }

        public List<PCustomDataType.PGoods> GetPGoodsByType(GoodsType type) {
            List<PCustomDataType.PGoods> goodsList2 = new List<PCustomDataType.PGoods>();
            for (int i = 0; i < goodsList.Count; i++) {
                // Stacks without a SysItemVo row are skipped, and the result keeps goodsList
                // order.
                SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsList[i].goodsId);
                if (itemVo != null && itemVo.type == (int)type) {
                    goodsList2.Add(goodsList[i]);
                }
            }
            return goodsList2;
        }

        public List<PCustomDataType.PGoods> GetPGoodsByCategory(BagCategory category) {
            // Sorts goodsList itself in place. For All, it returns that same list rather than a
            // copy, so callers share the live bag.
            goodsList.Sort(CompareByIdFunc);
            if (category == BagCategory.All) {
                return goodsList;
            }
            List<PCustomDataType.PGoods> result = new List<PCustomDataType.PGoods>();
            foreach(PCustomDataType.PGoods pp in goodsList) {
                if (pp == null){
                    continue;
                }    
                SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(pp.goodsId);
                if (vo != null) {
                    if (category == BagCategory.Consumable) {
                        // The consumable tab gathers gift bags, materials, consumables, medicine,
                        // other, expire items and Fabao subtype 1.
                        if (vo.type == (int)GoodsType.GiftBag || vo.type == (int)GoodsType.Material || vo.type == (int)GoodsType.Consumable || vo.type == (int)GoodsType.Medicine || vo.type == (int)GoodsType.Other || vo.type == (int)GoodsType.Expire || (vo.type == (int)GoodsType.Fabao && vo.subtype == 1)) {
                            result.Add(pp);
                        }
                    } else {
                        if (category == BagCategory.FabaoDebris) {
                            if (vo.type == (int)GoodsType.Fabao && vo.subtype == 2) {
                                result.Add(pp);
                            }
                        } else if (category == BagCategory.Materials) {
                            // The materials tab takes Fabao subtypes 3 to 5. Items of type
                            // Material appear under the consumable tab instead.
                            if (vo.type == (int)GoodsType.Fabao && (vo.subtype == 3 || vo.subtype == 4 || vo.subtype == 5)) {
                                result.Add(pp);
                            }
                        } else if (category == BagCategory.Rune) {
                            if (vo.type == (int)GoodsType.Rune) {
                                result.Add(pp);
                            }
                        }
                    }
                }
            }
            return result;
        }

        public PCustomDataType.PGoods GetPGoodsById(uint id) {
            foreach (PCustomDataType.PGoods pp in goodsList) {
                if (pp.id == id) {
                    return pp;
                }
            }
            return null;
        }

        public PCustomDataType.PGoods GetPGoodsByGoodsId(uint goodsId) {
            // Narrows the search to the template's type first, then returns only the first stack
            // with that template id.
            List<PCustomDataType.PGoods> pList = GetPGoodsByType(VoUtils.GetGoodsType(goodsId));
            foreach (PCustomDataType.PGoods pp in pList) {
                if (pp.goodsId == goodsId) {
                    return pp;
                }
            }
            return null;
        }

        public List<PCustomDataType.PGoods> GetPGoodsByTypeNew(GoodsType type) {
            List<PCustomDataType.PGoods> list = new List<PCustomDataType.PGoods>();
            foreach (PCustomDataType.PGoods pp in goodsList) {
                // Classifies through VoUtils rather than SysItemVo rows. The overload below also
                // matches the subtype.
                if (VoUtils.GetGoodsType(pp) == type) {
                    list.Add(pp);
                }
            }
            return list;
        }

        public List<PCustomDataType.PGoods> GetPGoodsByTypeNew(GoodsType type, byte subType) {
            List<PCustomDataType.PGoods> list = new List<PCustomDataType.PGoods>();
            foreach (PCustomDataType.PGoods pp in goodsList) {
                if (VoUtils.GetGoodsType(pp) == type && VoUtils.GetGoodsSubType(pp.goodsId) == subType) {
                    list.Add(pp);
                }
            }
            return list;
        }

        int GetWeight(PCustomDataType.PGoods pg) {
            // Smaller weights sort first. The second entry of colorTypes is matched against
            // GoodsType values, and the third entry is added as an offset. Example: a Consumable
            // with offset 2 weighs 302, placing it after gift bags in the 200s and before medicine
            // in the 500s.
            int[] colorTypes = GoodsConst.GetGoodsOrEquipColorTypes((int)pg.goodsId);
            switch (colorTypes[1])
            {
                case (int)GoodsType.Expire:
                    return 100 + colorTypes[2];
                case (int)GoodsType.GiftBag:
                    return 200 + colorTypes[2];
                case (int)GoodsType.Consumable:
                    return 300 + colorTypes[2];
                case (int)GoodsType.Fabao:
                    // Fabao with third entry 1 weighs 401 and sits beside consumables. Every other
                    // Fabao goes into the 900s, after runes.
                    if (colorTypes[2] == 1) {
                        return 400 + colorTypes[2];
                    }
                    return 900 + colorTypes[2];
                case (int)GoodsType.Medicine:
                    return 500 + colorTypes[2];
                case (int)GoodsType.Material:
                    return 600 + colorTypes[2];
                case (int)GoodsType.Other:
                    // These two template ids weigh 10 plus the offset, which is ahead of the 100s
                    // band.
                    if (pg.goodsId == 610277 || pg.goodsId == 610278) {
                        return 10 + colorTypes[2];
                    }else{
                        return 700 + colorTypes[2];
                    }
                case (int)GoodsType.Rune:
                    return 800 + colorTypes[2];
                default:
                    // Types without a case weigh the type times 10000 plus the offset. Example:
                    // Tile (11) gives 110000 plus the offset, far after the hundreds bands.
                    return (colorTypes[1] * 10000) + colorTypes[2];
            }
        }
        
        public int CompareByIdFunc(PCustomDataType.PGoods left, PCustomDataType.PGoods right) {
            int leftWeight = GetWeight(left);

            int rightWeight = GetWeight(right);

            if (leftWeight == rightWeight) {
                // Equal weights fall back to template id, so stacks of the same template end up
                // next to each other.
                return left.goodsId.CompareTo(right.goodsId);
            }
            return leftWeight.CompareTo(rightWeight);
        }

        public int CompareByIdFunc2(PCustomDataType.PGoods left, PCustomDataType.PGoods right) {
            GoodsType typeLeft = VoUtils.GetGoodsType(left.goodsId);
            GoodsType typeRight = VoUtils.GetGoodsType(right.goodsId);

            byte suntypeLeft = VoUtils.GetGoodsSubType(left.goodsId);
            byte suntypeRight = VoUtils.GetGoodsSubType(right.goodsId);

            // Same type: the stacks are ordered by subtype only. Different types: the loop walks
            // position, and the first type found on either side goes first. Example: Medicine
            // against Fabao returns 1 because Fabao is listed earlier. Two types both missing from
            // position compare equal.
            if (typeLeft == typeRight) {
                if (suntypeLeft < suntypeRight) {
                    return -1;
                }
                if (suntypeLeft > suntypeRight) {
                    return 1;
                }
                return 0;
            }
            GoodsType[] position = { GoodsType.GiftBag, GoodsType.Consumable, GoodsType.Fabao, GoodsType.Medicine, GoodsType.Other, GoodsType.Material, GoodsType.Rune, GoodsType.Tile, GoodsType.Plant };
            for (int x = 0; x < position.Length; x++) {
                if (typeLeft == position[x]) {
                    return -1;
                }
                if (typeRight == position[x]) {
                    return 1;
                }
            }
            return 0;
        }

        private void SplitGoodsList() {
            foreach (PCustomDataType.PGoods member in goodsList) {
            }
        }
        
        /// <summary>
        /// 从服务端更新道具列表，如果新的没有，就从缓冲里移出去
        /// </summary>
        /// <param name="goodsInfo">PCustomDataType.PGoods 类型list，代表要更新的信息</param>
        public void UpdateGoodsInfo(List<PCustomDataType.PGoods> goodsInfo)
        {
            // One flag per UpdateCode category, set as stacks are processed and read by
            // checkOtherModeUpdate.
            bool[] updateFlags = new bool[(int)UpdateCode.MaxFlag];
            // goodsList is sorted before merging, so stacks added below stay at the end until the
            // next sort.
            goodsList.Sort(CompareByIdFunc);
            
            foreach (PCustomDataType.PGoods member1 in goodsInfo) {
                bool isUpdated = false;
                for (int i = 0; i < goodsList.Count; i++) {
                    // Matching is by stack id. The incoming stack replaces the stored one, and an
                    // incoming count of 0 removes it from the bag.
                    if (goodsList[i].id == member1.id) {
                        PCustomDataType.PGoods tempGoods = goodsList[i];

                        goodsList[i] = member1;
                        if (goodsList[i].count == 0) { goodsList.RemoveAt(i); }

                        // An increase is reported to GetItemView as the gained amount, reusing the
                        // replaced entry. Example: 3 stored and 5 incoming shows 2. Decreases show
                        // nothing.
                        if (tempGoods.count < member1.count) {
                            tempGoods.count = (ushort)(member1.count - tempGoods.count);
                            Singleton<GetItemView>.Instance.SetPGoods(tempGoods);
                        }
                        isUpdated = true;
                        break;
                    }
                }
                // An unknown stack id with a positive count is added and shown as gained in full.
                // An unknown stack id with count 0 is ignored.
                if (!isUpdated && member1.count > 0) {
                    goodsList.Add(member1);
                    Singleton<GetItemView>.Instance.SetPGoods(member1);
                }
                // Flags are set for every incoming stack, changed or not. GiftBag and Recovery
                // share the consumable flag, and types without a case set no flag.
                switch (VoUtils.GetGoodsType(member1))
                {
                    case GoodsType.Consumable :
                        updateFlags[(int)UpdateCode.Update_Category_Consumable] = true;
                        break;
                    case GoodsType.GiftBag:
                        updateFlags[(int)UpdateCode.Update_Category_Consumable] = true;
                        break;
                    case GoodsType.Material :
                        updateFlags[(int)UpdateCode.Update_Category_Materials] = true;
                        break;
                    case GoodsType.Recovery:
                        updateFlags[(int)UpdateCode.Update_Category_Consumable] = true;
                        break;
                    case GoodsType.Rune :
                        updateFlags[(int)UpdateCode.Update_Category_Rune] = true;
                        break;
                    case GoodsType.Fabao:  
                        updateFlags[(int)UpdateCode.Update_Category_Fabao] = true;
                        break;
                    case GoodsType.Medicine :
                        updateFlags[(int)UpdateCode.Update_Category_Medicine] = true;
                        break;
                    case GoodsType.Other :
                        updateFlags[(int)UpdateCode.Update_Category_Other] = true;
                        break;   
                }
            }
            checkOtherModeUpdate(updateFlags);
            DataUpdate(UPDATE_GOODS);
        }

        public void DeleteGoods(List<uint> ids, byte repos)
        {
            bool[] updateFlags = new bool[(int)UpdateCode.MaxFlag];
            // Sorts the caller's list in place.
            ids.Sort();
            PCustomDataType.PGoods item;
            List<PCustomDataType.PGoods> list = new List<PCustomDataType.PGoods>();
            // Only GOODS_REPOS selects goodsList. Any other value searches a fresh empty list, so
            // nothing is removed and no flag is set.
            if (repos == GOODS_REPOS) {
                list = goodsList;
            }
            if (ids.Count > 0)
            {
                foreach (uint id in ids) {
                    // Ids that are not found are skipped, so duplicate or already-removed ids
                    // change nothing.
                    item = FindGoodsById(list, id);
                    if (item != null) {
                        list.Remove(item);
                        switch (VoUtils.GetGoodsType(item))
                        {
                            case GoodsType.Consumable:
                                updateFlags[(int)UpdateCode.Update_Category_Consumable] = true;
                                break;
                            case GoodsType.GiftBag:
                                updateFlags[(int)UpdateCode.Update_Category_Consumable] = true;
                                break;
                            case GoodsType.Material:
                                updateFlags[(int)UpdateCode.Update_Category_Materials] = true;
                                break;
                            case GoodsType.Recovery:
                                updateFlags[(int)UpdateCode.Update_Category_Consumable] = true;
                                break;
                            case GoodsType.Rune:
                                updateFlags[(int)UpdateCode.Update_Category_Rune] = true;
                                break;
                            case GoodsType.Fabao:
                                updateFlags[(int)UpdateCode.Update_Category_Fabao] = true;
                                break;
                            case GoodsType.Medicine:
                                updateFlags[(int)UpdateCode.Update_Category_Medicine] = true;
                                break;
                            case GoodsType.Other:
                                updateFlags[(int)UpdateCode.Update_Category_Other] = true;
                                break;

                        }
                    }
                }
                checkOtherModeUpdate(updateFlags);
                // UPDATE_GOODS fires only when the bag repository was targeted.
                if (repos == GOODS_REPOS)
                {
                    SplitGoodsList();
                    DataUpdate(UPDATE_GOODS);
                }
            }
        }

        private void checkOtherModeUpdate( bool[] updateFlags)
        {
            // Each touched category tells its owning mode to recheck tips, and four of them also
            // fire their own event. The Other flag only sets recheck on the wing and alchemy
            // modes. The consumable flag triggers nothing here.
            if (updateFlags[(int)UpdateCode.Update_Category_Fabao])
            {
                TrumpMode.Instance.NeedReCheckTips = true;
                DataUpdate(UPDATE_PET_GOODS);
            }
            if (updateFlags[(int)UpdateCode.Update_Category_Rune])
            {
                RuneMode.Instance.NeedReCheckTips = true;
                DataUpdate(UPDATE_RUNE);
            }
            if (updateFlags[(int)UpdateCode.Update_Category_Materials])
            {
                ClosetMode.Instance.NeedReCheckTips = true;
                DataUpdate(UPDATE_GRID);
            }
            if (updateFlags[(int)UpdateCode.Update_Category_Medicine])
            {
                MedicineMode.Instance.checkMedicineTips();
                DataUpdate(UPDATE_MEDICINE);
            }
            if (updateFlags[(int)UpdateCode.Update_Category_Other])
            {
                WingMode.Instance.NeedReCheckTips = true;
                AlchemyMode.Instance.NeedReCheckTips = true;
            }
        }

        public int getGoodsCountInBag(uint goodsId) {
            int count = 0;
            // Adds up every stack of the template. Example: stacks of 10 and 5 give 15.
            foreach (PCustomDataType.PGoods pg in goodsList) {
                if (pg.goodsId == goodsId) {
                    count += pg.count;
                }
            }

            return count;
        }

        public void compositeAllDebris() {
            uint compositeCount = 0;
            // getGoodsCountInBag already sums all stacks, so each template is handled only once.
            // HashSet.Add returns false for repeats.
            HashSet<uint> handledGoodsIds = new HashSet<uint>();
            foreach (PCustomDataType.PGoods pg in goodsList) {
                if (!handledGoodsIds.Add(pg.goodsId)) {
                    continue;
                }
                SysItemVo goodsVo = BaseDataMgr.instance.getGoodsVo(pg.goodsId);
                if (goodsVo != null) {
                    // Because && binds tighter than ||, the eligible items are Fabao subtype 4 or
                    // Rune subtype 2.
                    if (goodsVo.type == (int)GoodsType.Fabao && goodsVo.subtype == 4 || goodsVo.type == (int)GoodsType.Rune && goodsVo.subtype == 2) {
                        Dictionary<uint, uint> compositeMap = BaseDataMgr.instance.getCompositeRelations();
                        if (compositeMap.Count == 0) {
                            continue;
                        }
                        uint compositeId = compositeMap.ContainsKey((uint)goodsVo.id) ? compositeMap[(uint)goodsVo.id] : 0;
                        if (compositeId == 0) {
                            continue;
                        }
                        SysItemVo compositeGoodsVo = BaseDataMgr.instance.getGoodsVo(compositeId);
                        if (compositeGoodsVo == null) {
                            continue;
                        }
                        // The second value of the target's formula is read as the number of pieces
                        // one target needs.
                        int[] needIngredientCnts = StringUtils.GetArrayStringToInt(compositeGoodsVo.formula);
                        int needCnt = needIngredientCnts[1]; //目标物品需要的材料数量
                        int currentCnt = getGoodsCountInBag(pg.goodsId); //当前材料个数
                        // The integer division runs before the float conversion, so dstCnt is
                        // already whole. Example: 25 pieces needing 10 give 2. Fewer pieces than
                        // needCnt give 0, and no request is sent.
                        float dstCnt = currentCnt / needCnt; //可以合成的目标物品个数
                        uint intCnt = (uint)Math.Floor(dstCnt);
                        if (intCnt != 0) {
                            compositeCount += intCnt;
                            // Sends one combine request per template with the full count.
                            // compositeCount adds these up across templates for the summary
                            // message.
                            Singleton<GoodsControl>.Instance.combineGoods(compositeId, (uint)dstCnt);
                        }
                    }
                }
            }
            // The summary is shown even when nothing could be combined, in which case it reports
            // 0.
            MessageManager.Show(string.Format(LanguageManager.GetWord("GoodsMode_100"), compositeCount), MessageManager.ShowType.NORMAL);
        }

        PCustomDataType.PGoods FindGoodsById(List<PCustomDataType.PGoods> list, uint id)
        {
            // A linear search that returns the first stack with a matching instance id, or null.
            foreach (PCustomDataType.PGoods member1 in list) {
                if (member1.id == id)
                {
                    return member1;
                }
            }
            return null;
        }

        //更新道具快速购买信息
        public void UpdateQuickBuyInfo(GoodsBuyQuicklyMsg_5_12 msg) {
            // The message payload is not read. The method only notifies listeners with
            // UPDATE_QUICK_BUY.
            DataUpdate(UPDATE_QUICK_BUY);
        }
    }
}

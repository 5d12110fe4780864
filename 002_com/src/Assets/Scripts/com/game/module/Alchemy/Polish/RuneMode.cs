/*
 * Computes which equipment can take or upgrade runes, and drives the red-dot hint for the rune
 * feature. ShowTips caches the result of checkNeedTips and recomputes it only after
 * NeedReCheckTips is set to true; that setter also raises a data update with UPDATE_RED_TIPS.
 * checkNeedTips walks the common equipment list and asks, per piece, checkEquipHasRuneCanUp (via
 * checkRuneCanUp per inlaid rune) and checkEquipCanInlayRune (via getRuneHoleIndex and
 * getCanUseRuneSubType). Equipment positions pair up as 1–2, 3–4 and 5–6, owning rune subtypes
 * 1–5, 11–15 and 6–10, and the five subtypes of a group map to holes 0–4.
 */
using Assets.Scripts.com.game.consts;
using Assets.Scripts.com.game.module.Alchemy.Polish;
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.game.Public.UICommon;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Role;
using System.Collections.Generic;
using System;

namespace Assets.Scripts.com.game.module.Alchemy.Polish
{
    /// <summary>
    /// 符文
    /// </summary>
    class RuneMode : BaseMode<RuneMode>
    {
        /// <summary>
        /// Codes passed to DataUpdate by runeTakeOnSuccse (1), runeTakeOffSuccse (2) and
        /// runeUpSuccse (3).
        /// </summary>
        public readonly int UPDATE_CODE_1 = 1;
        public readonly int UPDATE_CODE_2 = 2;
        public readonly int UPDATE_CODE_3 = 3;

        /// <summary>
        /// Code raised whenever NeedReCheckTips is set to true.
        /// </summary>
        public readonly int UPDATE_RED_TIPS = 10;

        private bool _isShowTips = false;
        public override bool ShowTips
        {
            get
            {
                // The hint is computed lazily: the cached value is reused until something sets
                // NeedReCheckTips to true, and the flag is cleared after recomputing.
                if (NeedReCheckTips)
                {
                    _isShowTips = checkNeedTips();
                    _needReCheckTips = false;
                }
                return _isShowTips;
            }
        }
        private bool _needReCheckTips = true;
        public bool NeedReCheckTips
        {
            get
            {
                return _needReCheckTips;
            }
            set
            {
                _needReCheckTips = value;

                // Setting false only clears the flag; setting true both marks the cache stale and
                // notifies listeners, whose next ShowTips read recomputes.
                if (_needReCheckTips)
                {
                    DataUpdate(UPDATE_RED_TIPS);
                }
            }
        }

        public bool checkNeedTips()
        {
            // When the feature is not open for the player, no hint is shown regardless of
            // equipment state.
            if (!OpenLevelLimitManager.CheckOpenState(52, false))
            {
                return false;
            }
            // The bag rune list is fetched once and shared across every equipment check below.
            List<PCustomDataType.PGoods> runeList = Singleton<GoodsMode>.Instance.GetPGoodsByType(GoodsMode.GoodsType.Rune);
            List<PCustomDataType.PGoods> allEquipList = Singleton<RoleMode>.Instance.getCommonEquipList();
            foreach (PCustomDataType.PGoods pgoods in allEquipList)
            {
                // Short-circuits on the first equipment piece that either has an upgradeable
                // inlaid rune or a fillable hole.
                if (checkEquipHasRuneCanUp(pgoods) || checkEquipCanInlayRune(pgoods, runeList))
                {
                    return true;
                }
            }
            return false;
        }

        public bool checkEquipHasRuneCanUp(PCustomDataType.PGoods pgoods)
        {
            // The first entry of equip holds gemList, the item ids of runes inlaid on this
            // equipment.
            if (pgoods.equip[0].gemList.Count <= 0)
            {
                return false;
            }
            foreach (uint rid in pgoods.equip[0].gemList)
            {
                if (checkRuneCanUp(rid))
                {
                    return true;
                }
            }
            return false;
        }

        public bool checkRuneCanUp(uint runeId, bool isEquip = true)
        {
            SysItemVo sysRune = BaseDataMgr.instance.GetDataById<SysItemVo>(runeId);
            SysItemVo sysUpRune;
            // relation maps a rune item id to the id it upgrades into; a rune with no entry cannot
            // be upgraded.
            Dictionary<uint, uint> relation = BaseDataMgr.instance.getCompositeRelations();
            if (!relation.ContainsKey(runeId))
            {
                return false;
            }
            sysUpRune = BaseDataMgr.instance.GetDataById<SysItemVo>(relation[runeId]);
            sysRune = BaseDataMgr.instance.GetDataById<SysItemVo>(runeId);

            // Despite its name, runeLv is the number of copies of this rune id in the bag.
            int runeLv = Singleton<GoodsMode>.Instance.getGoodsCountInBag(runeId);
            // formula is parsed to an int array whose second element is the required count; other
            // is parsed as the gold cost, so a non-numeric other throws.
            int needLv = StringUtils.GetArrayStringToInt(sysUpRune.formula)[1];
            int goldNum = (int)MeVo.instance.gold;
            int needGold = int.Parse(sysUpRune.other);
            // An equipped rune needs one fewer bag copy: with a required count of 3, an equipped
            // rune passes with 2 copies in the bag, a bag rune needs 3.
            if (isEquip)
            {
                needLv -= 1;
            }
            if (runeLv >= needLv && goldNum >= needGold)
            {
                return true;
            }
            return false;
        }

        public bool checkEquipCanInlayRune(PCustomDataType.PGoods pgoods, List<PCustomDataType.PGoods> allRune)
        {
            // Five inlaid runes fill every hole; this guard repeats the one in
            // getEquipCanInlayHoleList so the hole list is not built in these cases.
            if (pgoods.equip[0].gemList.Count >= 5 || allRune == null || allRune.Count == 0)
            {
                return false;
            }
            return getEquipCanInlayHoleList(pgoods, allRune).Count > 0;
        }

        /// <summary>
        /// 获取可以镶嵌的孔
        /// </summary>
        public List<byte> getEquipCanInlayHoleList(PCustomDataType.PGoods pgoods, List<PCustomDataType.PGoods> allRune)
        {
            List<byte> holeIdx = new List<byte>();
            if (pgoods.equip[0].gemList.Count >= 5 || allRune == null || allRune.Count == 0)
            {
                return holeIdx;
            }
            List<byte> useHoleIdx = new List<byte>();
            byte i = 0;
            // Marks occupied holes by mapping each inlaid rune's subtype to its hole index rather
            // than by list position.
            for (; i < pgoods.equip[0].gemList.Count; i++)
            {
                SysItemVo vo = BaseDataMgr.instance.GetDataById<SysItemVo>(pgoods.equip[0].gemList[i]);
                useHoleIdx.Add((byte)getRuneHoleIndex(vo));
            }

            SysEquipVo sysEquip = BaseDataMgr.instance.GetDataById<SysEquipVo>(pgoods.goodsId);

            // Holes 0–4 correspond to element numbers 1–5, hence i + 1 below.
            for (i = 0; i < 5; i++)
            {
                if (useHoleIdx.Contains(i))
                {
                    continue;
                }
                // For equipment at position 5 and hole 2, getCanUseRuneSubType(5, 3) picks element
                // 3 of {6..10}, giving {8}; the hole is listed only if some bag rune has subtype
                // 8.
                List<byte> canUseList = Singleton<RuneMode>.Instance.getCanUseRuneSubType(sysEquip.pos, i + 1);

                for (int j = allRune.Count - 1; j >= 0; j--)
                {
                    if (canUseList.Contains((byte)BaseDataMgr.instance.GetDataById<SysItemVo>(allRune[j].goodsId).subtype))
                    {
                        holeIdx.Add(i);
                        // One matching rune is enough to mark the hole, so scanning stops.
                        break;
                    }
                }
            }
            return holeIdx;
        }

        public void runeTakeOnSuccse()
        {
            DataUpdate(UPDATE_CODE_1);
        }

        public void runeTakeOffSuccse()
        {
            DataUpdate(UPDATE_CODE_2);
        }

        public void runeUpSuccse()
        {
            DataUpdate(UPDATE_CODE_3);
        }

        public int getEquipTotalRuneLv(PCustomDataType.PGoods equip)
        {
            // Sums the configured lvl of each inlaid rune; equipment with no runes yields 0.
            int total = 0;
            SysItemVo itemVo;
            foreach (uint id in equip.equip[0].gemList)
            {
                itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(id);
                total += itemVo.lvl;
            }
            return total;
        }

        public String getRuneLimitDesc(int equipPos, int five = 0)
        {
            // Chooses a localized text key by position pair and fills it with the element name for
            // five; positions outside 1–6 give an empty string.
            if (equipPos == 1 || equipPos == 2)
            {
                return string.Format(LanguageManager.GetWord("RuneMode_100"), UIUtils.ElementName(five));
            }
            else if (equipPos == 5 || equipPos == 6)
            {
                return string.Format(LanguageManager.GetWord("RuneMode_200"), UIUtils.ElementName(five));
            }
            else if (equipPos == 3 || equipPos == 4)
            {
                return string.Format(LanguageManager.GetWord("RuneMode_300"), UIUtils.ElementName(five));
            }
            else
            {
                return String.Empty;
            }
        }

        public List<byte> getCanUseRuneSubType(int equipPos, int five = 0)
        {
            // five is an element number: 0 asks for the whole group, 1–5 for one subtype, anything
            // else returns null.
            if (five > 5 || five < 0)
            {
                return null;
            }
            List<byte> canUseList = new List<byte>();
            if (equipPos == 1 || equipPos == 2)
            {
                canUseList = new List<byte>() { 1, 2, 3, 4, 5 };
            }
            else if (equipPos == 5 || equipPos == 6)
            {
                canUseList = new List<byte>() { 6, 7, 8, 9, 10 };
            }
            else if (equipPos == 3 || equipPos == 4)
            {
                canUseList = new List<byte>() { 11, 12, 13, 14, 15 };
            }
            // For example, position 3 with five = 2 returns {12}, the second entry of {11..15}.
            return five == 0 ? canUseList : new List<byte>() { canUseList[five - 1] };
        }

        public Dictionary<PropertyConst, int> getRuneAttrDic(int equipPos)
        {
            // Each position pair gets its five per-element attribute keys initialised to 0, in the
            // same order as the subtypes of getCanUseRuneSubType; other positions get an empty
            // dictionary.
            Dictionary<PropertyConst, int> attrDic = new Dictionary<PropertyConst, int>();
            if (equipPos == 1 || equipPos == 2)
            {
                attrDic.Add(PropertyConst.att_gold, 0);
                attrDic.Add(PropertyConst.att_wood, 0);
                attrDic.Add(PropertyConst.att_water, 0);
                attrDic.Add(PropertyConst.att_fire, 0);
                attrDic.Add(PropertyConst.att_earth, 0);
            }
            else if (equipPos == 5 || equipPos == 6)
            {
                attrDic.Add(PropertyConst.def_gold, 0);
                attrDic.Add(PropertyConst.def_wood, 0);
                attrDic.Add(PropertyConst.def_water, 0);
                attrDic.Add(PropertyConst.def_fire, 0);
                attrDic.Add(PropertyConst.def_earth, 0);
            }
            else if (equipPos == 3 || equipPos == 4)
            {
                attrDic.Add(PropertyConst.hurt_ratio_gold, 0);
                attrDic.Add(PropertyConst.hurt_ratio_wood, 0);
                attrDic.Add(PropertyConst.hurt_ratio_water, 0);
                attrDic.Add(PropertyConst.hurt_ratio_fire, 0);
                attrDic.Add(PropertyConst.hurt_ratio_earth, 0);
            }
            return attrDic;
        }

        public float getRuneAttrAddRatio(int totalLv)
        {
            float addRatioPerTen = 0.05f;
            // Integer division makes the bonus step every full ten levels: a total of 27 gives 27
            // / 10 = 2, so 0.05 × 2 = 0.1.
            return addRatioPerTen * (totalLv / 10);
        }

        public int getRuneHoleIndex(SysItemVo sysRune)
        {
            // For subtypes 1–15 this equals (subtype − 1) mod 5, so the same element across groups
            // shares a hole; any other subtype falls back to hole 0.
            switch (sysRune.subtype)
            {
                case 1:
                case 6:
                case 11:
                    return 0;
                case 2:
                case 7:
                case 12:
                    return 1;
                case 3:
                case 8:
                case 13:
                    return 2;
                case 4:
                case 9:
                case 14:
                    return 3;
                case 5:
                case 10:
                case 15:
                    return 4;
            }
            return 0;
        }

        /// <summary>
        /// 根据符文属性排序（品质>类型）
        /// </summary>
        public static int runeSort(PCustomDataType.PGoods runeA, PCustomDataType.PGoods runeB)
        {
            SysItemVo itemA = BaseDataMgr.instance.GetDataById<SysItemVo>(runeA.goodsId);
            SysItemVo itemB = BaseDataMgr.instance.GetDataById<SysItemVo>(runeB.goodsId);

            // Weights level by 100 so runes sort by level descending, then subtype descending;
            // with A at level 3 subtype 2 and B at level 5 subtype 1, (5−3)×100 + (1−2) = 199 puts
            // B first.
            if (itemB.lvl != itemA.lvl || itemB.subtype != itemA.subtype)
            {
                return (itemB.lvl - itemA.lvl) * 100 + (itemB.subtype - itemA.subtype);
            }
            else
            {
                // Identical level and subtype fall back to larger stack count first.
                return runeB.count - runeA.count;
            }
        }

        /// <summary>
        /// 根据装备位置排序
        /// </summary>
        public static int equipSort(PCustomDataType.PGoods equipA, PCustomDataType.PGoods equipB)
        {
            SysEquipVo itemA = BaseDataMgr.instance.GetDataById<SysEquipVo>(equipA.goodsId);
            SysEquipVo itemB = BaseDataMgr.instance.GetDataById<SysEquipVo>(equipB.goodsId);
            // Sorts ascending by each position's index in equipSortList; a position absent from
            // that list gets IndexOf −1 and sorts ahead of all listed ones.
            return GoodsConst.equipSortList.IndexOf(itemA.pos) - GoodsConst.equipSortList.IndexOf(itemB.pos);
        }
    }
}

/*
 * Keeps the player's owned fashions (repository 8) and light weapons (repository 7) as server
 * goods lists. Updates are merged by id, deleted ids are removed, and DataUpdate is raised with a
 * code for each list. Catalogs of each kind are built lazily from the SysClosetVo entries whose
 * equip record matches the player's job and slot. Red-dot state is also lazy: every change sets
 * NeedReCheckTips, which raises UPDATE_RED_TIPS, and the next ShowTips read reruns the checks,
 * comparing bag fragment counts with per-star costs.
 */
using System.Collections.Generic;
using PCustomDataType;
using com.game.data;
using com.game.manager;
using com.game.vo;
using com.game.module.test;
using Com.Game.Module.Role;
using com.game.utils;

namespace Com.Game.Module.Role
{
    internal class ClosetMode : BaseMode<ClosetMode>
    {
        /// <summary>
        /// Codes passed to DataUpdate, so listeners can tell which list or state changed.
        /// </summary>
        public readonly int UPDATE_FASHION = 1;
        public readonly int UPDATE_LIGHT_WEAPON = 2;
        public readonly int UPDATE_RED_TIPS = 10;
        /// <summary>
        /// Once equip[0].stren reaches this value, CanUpStar returns false.
        /// </summary>
        public static byte Fashion_Max_Star = 10;
        /// <summary>
        /// 存放时装数据
        /// </summary>
        public List<PGoods> fashionsInfo = new List<PGoods>();
        /// <summary>
        /// 存放轻武器数据
        /// </summary>
        public List<PGoods> lightWeaponsInfo = new List<PGoods>();

        /// <summary>
        /// Dirty flag for the red-dot result; it starts true, so the first ShowTips read computes
        /// it.
        /// </summary>
        private bool _needReCheckTips = true;
        private bool _isShowTips;

        public override bool ShowTips
        {
            get
            {
                // Clears the field directly, not through NeedReCheckTips, so reading the tips does
                // not raise UPDATE_RED_TIPS.
                if (NeedReCheckTips)
                {
                    _needReCheckTips = false;
                    _isShowTips = checkRedTips();
                }
                return _isShowTips;
            }
        }

        public bool NeedReCheckTips
        {
            get
            {
                return _needReCheckTips;
            }
            // Every assignment raises UPDATE_RED_TIPS, whatever the value.
            set
            {
                _needReCheckTips = value;
                DataUpdate(UPDATE_RED_TIPS);
            }
        }

        /// <summary>
        /// 通过表读取所有的时装
        /// </summary>
        private List<SysClosetVo> _sysFashionList;
        /// <summary>
        /// 通过表读取所有的时装
        /// </summary>
        public List<SysClosetVo> SysFashionList
        {
            get 
            {
                // Built once: keeps the closet entries whose equip record (looked up by unikey)
                // has the player's job and pos 8. Later job changes are not reflected, because the
                // list is cached.
                if (_sysFashionList == null)
                {
                    _sysFashionList = new List<SysClosetVo>();
                    Dictionary<uint, object> list = BaseDataMgr.instance.GetDicByType<SysClosetVo>();
                    SysEquipVo sysEquipVo;
                    foreach (SysClosetVo sysClosetVo in list.Values)
                    {
                        sysEquipVo=BaseDataMgr.instance.GetDataById<SysEquipVo>(sysClosetVo.unikey);
                        if (sysEquipVo.job == MeVo.instance.job
                            && sysEquipVo.pos == 8)
                        {
                            _sysFashionList.Add(sysClosetVo);
                        }
                    }
                }
                return _sysFashionList;
            }
            private set { }
        }
        /// <summary>
        /// 轻武器列表
        /// </summary>
        private List<SysClosetVo> _sysLightWeaponList;
        /// <summary>
        /// 通过表读取所有的轻武器
        /// </summary>
        public List<SysClosetVo> SysLightWeaponList
        {
            get
            {
                // Same as SysFashionList, but for pos 7.
                if (_sysLightWeaponList == null)
                {
                    _sysLightWeaponList = new List<SysClosetVo>();
                    Dictionary<uint, object> list = BaseDataMgr.instance.GetDicByType<SysClosetVo>();
                    SysEquipVo sysEquipVo;
                    foreach (SysClosetVo sysClosetVo in list.Values)
                    {
                        sysEquipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(sysClosetVo.unikey);
                        if (sysEquipVo.job == MeVo.instance.job 
                            && sysEquipVo.pos == 7)
                        {
                            _sysLightWeaponList.Add(sysClosetVo);
                        }
                    }
                }
                return _sysLightWeaponList;
            }
            private set { }
        }

        /// <summary>
        /// Merges the incoming goods into the list for their repository. An entry with the same id
        /// is replaced (every match, if there are several), and an unmatched item is appended. For
        /// example, with fashions [A1, B2], incoming [B2', C3] gives [A1, B2', C3]. The cost is
        /// lists times incoming.
        /// </summary>
        public void UpdateEquipsInfo(List<PGoods> equipsInfo, byte repos)
        {
            if(repos != 7 && repos != 8)
            {
                return;
            }
            int i = 0;
            int j = 0;
            PGoods oneEquipInfo;
            bool isUpdate;

            if (repos == 8)
            {
                for (i = 0; i < equipsInfo.Count; i++)
                {
                    isUpdate = false;
                    oneEquipInfo = equipsInfo[i];
                    for (j = 0; j < fashionsInfo.Count; j++)
                    {
                        if (fashionsInfo[j].id == oneEquipInfo.id)
                        {
                            fashionsInfo[j] = oneEquipInfo;
                            isUpdate = true;
                        }
                    }
                    if (!isUpdate)
                    {
                        fashionsInfo.Add(oneEquipInfo);
                    }
                }
                DataUpdate(UPDATE_FASHION);
            }
            else if (repos == 7)
            {
                for (i = 0; i < equipsInfo.Count; i++)
                {
                    isUpdate = false;
                    oneEquipInfo = equipsInfo[i];
                    for (j = 0; j < lightWeaponsInfo.Count; j++)
                    {
                        if (lightWeaponsInfo[j].id == oneEquipInfo.id)
                        {
                            lightWeaponsInfo[j] = oneEquipInfo;
                            isUpdate = true;
                        }
                    }
                    if (!isUpdate)
                    {
                        lightWeaponsInfo.Add(oneEquipInfo);
                    }
                }
                DataUpdate(UPDATE_LIGHT_WEAPON);
            }

            NeedReCheckTips = true;
        }

        /// <summary>
        /// Looks for each id in both lists, whichever of 7 or 8 was passed. Walking backwards keeps
        /// RemoveAt from skipping the element after a removed one. An update is raised only for a
        /// list that lost an entry, while the tips are always marked dirty.
        /// </summary>
        public void deleteEquip(List<uint> ids, byte repos)
        {
            if (repos != 7 && repos != 8)
            {
                return;
            }
            bool isFashionUpdate = false;
            bool isLightWeaponUpdate = false;
            int i = 0;
            foreach (uint id in ids)
            {
                i = fashionsInfo.Count - 1;
                for (; i > -1; i--)
                {
                    if (fashionsInfo[i].id == id)
                    {
                        fashionsInfo.RemoveAt(i);
                        isFashionUpdate = true;
                    }
                }
                i = lightWeaponsInfo.Count - 1;
                for (; i > -1; i--)
                {
                    if (lightWeaponsInfo[i].id == id)
                    {
                        lightWeaponsInfo.RemoveAt(i);
                        isLightWeaponUpdate = true;
                    }
                }
            }
            if (isFashionUpdate)
            {
                DataUpdate(UPDATE_FASHION);
            }
            if (isLightWeaponUpdate)
            {
                DataUpdate(UPDATE_LIGHT_WEAPON);
            }

            NeedReCheckTips = true;
        }

        /// <summary>
        /// 是否可进阶
        /// </summary>
        /// <param name="fashionInfo"></param>
        /// <returns></returns>
        public bool CanUpStar(PGoods fashionInfo)
        {
            // Uses equip[0].stren as the current star, so the goods must have at least one equip
            // entry.
            if (fashionInfo == null)
            {
                return false;
            }
            if (fashionInfo.equip[0].stren >= Fashion_Max_Star)
            {
                return false;
            }
            SysClosetVo fashionVo = BaseDataMgr.instance.GetDataById<SysClosetVo>(fashionInfo.goodsId);
            int stoneCountInBag = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)fashionVo.fragment);
            // Cost for the next star is the cost at the current star index. With costs [10, 20,
            // 30] and stren 1, the goods can go up once the bag holds 20 fragments.
            int needStoneCount = GetUpNeedStone(fashionVo, fashionInfo.equip[0].stren);
            return stoneCountInBag >= needStoneCount;
        }

        /// <summary>
        /// 是否可以激活
        /// </summary>
        /// <param name="sysClosetVo"></param>
        /// <returns></returns>
        public bool CanActive(SysClosetVo sysClosetVo)
        {
            // Goods already owned in either list, or equipped in RoleMode, cannot be activated.
            // Activation costs the star 0 entry.
            if (IsOwn((uint)sysClosetVo.id))
            {
                return false;
            }
            int stoneCountInBag = Singleton<GoodsMode>.Instance.getGoodsCountInBag((uint)sysClosetVo.fragment);
            int needStoneCount = GetUpNeedStone(sysClosetVo, 0);
            return stoneCountInBag >= needStoneCount;
        }

        /// <summary>
        /// 获取装备升级所需的碎片数
        /// </summary>
        /// <param name="fashion">两种类型：uint装备goodsId，SysClosetVo</param>
        /// <param name="curStar"></param>
        /// <returns></returns>
        public int GetUpNeedStone(object fashion, uint curStar)
        {
            // Takes either a SysClosetVo or a boxed uint goods id.
            SysClosetVo vo = null;
            if (fashion is SysClosetVo)
            {
                vo = fashion as SysClosetVo;
            }
            else if (fashion is uint)
            {
                vo = BaseDataMgr.instance.GetDataById<SysClosetVo>((uint)fashion);
            }
            int[] list = StringUtils.GetStringToInt(vo.number);
            // A star at or past the end of the cost list needs 0 fragments. With three costs,
            // curStar 3 returns 0, which makes the fragment check pass.
            if (list.Length <= curStar)
            {
                return 0;
            }
            return list[curStar];
        }

        /// <summary>
        /// 是否已拥有时装
        /// </summary>
        /// <param name="goodsId"></param>
        /// <returns></returns>
        public bool IsOwn(uint goodsId)
        {
            return !(getMyFashionByGoodsId(goodsId) == null);
        }

        /// <summary>
        /// Searches the fashions, then the light weapons, then RoleMode's equipped items; the first
        /// goodsId match wins.
        /// </summary>
        public PGoods getMyFashionByGoodsId(uint goodsId)
        {
            foreach (PGoods vo in fashionsInfo)
            {
                if (vo.goodsId == goodsId)
                    return vo;
            }
            foreach (PGoods vo in lightWeaponsInfo)
            {
                if (vo.goodsId == goodsId)
                    return vo;
            }
            return Singleton<RoleMode>.Instance.getEquipByGoodsId(goodsId);
        }

        private bool checkRedTips()
        {
            // The light weapon check runs only when the fashion check is false.
            return checkFashionNeedRedTips() || checkLightWeaponNeedRedTips();
        }

        public bool checkFashionNeedRedTips()
        {
            // Checks in order: the goods equipped at pos 8, then each owned fashion, then each
            // catalog fashion that could be activated, and returns on the first hit.
            PGoods equipFashionInfo = Singleton<RoleMode>.Instance.getEquipByPos(8);
            if (equipFashionInfo != null)
            {
                if (CanUpStar(equipFashionInfo))
                {
                    return true;
                }
            }
            foreach (PGoods otherFashionInfo in fashionsInfo)
            {
                if (CanUpStar(otherFashionInfo))
                {
                    return true;
                }
            }
            foreach (SysClosetVo sysClosetVo in SysFashionList)
            {
                if (CanActive(sysClosetVo))
                {
                    return true;
                }
            }
            return false;
        }

        public bool checkLightWeaponNeedRedTips()
        {
            // Same order as checkFashionNeedRedTips, for pos 7 and the light weapon lists.
            PGoods equipFashionInfo = Singleton<RoleMode>.Instance.getEquipByPos(7);
            if (equipFashionInfo != null)
            {
                if (CanUpStar(equipFashionInfo))
                {
                    return true;
                }
            }
            foreach (PGoods otherFashionInfo in lightWeaponsInfo)
            {
                if (CanUpStar(otherFashionInfo))
                {
                    return true;
                }
            }
            foreach (SysClosetVo sysClosetVo in SysLightWeaponList)
            {
                if (CanActive(sysClosetVo))
                {
                    return true;
                }
            }
            return false;
        }

        public uint getFashionTotalStar()
        {
            uint starSum = 0;
            // Adds equip[0].stren for each catalog fashion the player owns, with the catalog id
            // used as the goods id. Unowned entries and goods without equip data add nothing.
            foreach (SysClosetVo sysClosetVo in SysFashionList)
            {
                PGoods vo = getMyFashionByGoodsId((uint)sysClosetVo.id);
                if (vo == null || vo.equip == null || vo.equip.Count < 1)
                {
                    continue;
                }
                starSum += vo.equip[0].stren;
            }
            return starSum;
        }
        public uint getLightWeaponTotalStar()
        {
            uint starSum = 0;
            foreach (SysClosetVo sysClosetVo in SysLightWeaponList)
            {
                // Same sum as getFashionTotalStar, over the light weapon catalog.
                PGoods vo = getMyFashionByGoodsId((uint)sysClosetVo.id);
                if (vo == null || vo.equip == null || vo.equip.Count < 1)
                {
                    continue;
                }
                starSum += vo.equip[0].stren;
            }
            return starSum;
        }
    }
}

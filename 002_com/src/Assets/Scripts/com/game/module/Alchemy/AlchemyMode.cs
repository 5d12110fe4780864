/*
 * Decides whether the alchemy tip should show, meaning that at least one common equipment item can
 * be worked on now. ShowTips caches the result of checkEquipListCanStrenOrUp and recomputes it
 * only while NeedReCheckTips is true, then clears the flag. Callers must therefore set
 * NeedReCheckTips again whenever bag contents, gold, level or equipment change.
 * checkEquipCanStrenOrUp reads the item's SysEquipVo and the SysStrenthVo table and compares bag
 * counts and gold against the costs they list.
 */
using System;
using System.Collections.Generic;
using PCustomDataType;
using Com.Game.Module.Role;
using com.game;
using com.game.vo;
using com.game.module.test;
using com.game.data;
using com.game.manager;
using com.game.utils;

namespace Assets.Scripts.com.game.module.Alchemy
{
    class AlchemyMode : BaseMode<AlchemyMode>
    {
        /// <summary>
        /// Above level 20, the list check requires at least this many of goods 100001 in the bag
        /// before any equipment is examined.
        /// </summary>
        public const int StrenGoodsCount_Tips = 10;//强化石材料TIPS数量

        private bool _isShowTips;
        /// <summary>
        /// Starts true so the first read of ShowTips computes the value instead of returning the
        /// default false.
        /// </summary>
        private bool _needReCheckTips = true;


        public override bool ShowTips
        {
            get
            {
                // Later reads return the cached value until someone sets NeedReCheckTips to true
                // again.
                if (NeedReCheckTips)
                {
                    this._isShowTips = checkEquipListCanStrenOrUp();
                    NeedReCheckTips = false;
                }
                return _isShowTips;
            }
          
        }

        public bool NeedReCheckTips
        {
            get { return _needReCheckTips; }
            set { _needReCheckTips = value; }
        }

        public bool checkEquipListCanStrenOrUp()
        {
            // At level 21 or above, holding fewer than 10 of goods 100001 (for example 9)
            // suppresses the tip outright. At level 20 or below, this gate is skipped.
            if (MeVo.instance.Level > 20)
            {
                if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(100001) < AlchemyMode.StrenGoodsCount_Tips)
                {
                    return false;
                }
            }
            List<PGoods> goodsList = Singleton<RoleMode>.Instance.getCommonEquipList();
            // Returns true at the first item that passes; an empty list gives false.
            foreach (PGoods pg in goodsList)
            {
                if (checkEquipCanStrenOrUp(pg))
                {
                    return true;
                }
            }
            return false;
        }

        public bool checkEquipCanStrenOrUp(PGoods pgoods)
        {
            SysEquipVo sysEquipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(pgoods.goodsId);//通过goodsid获取强化配置表
            var dic = BaseDataMgr.instance.GetDicByType<SysStrenthVo>();//获取强化等级配置表

            // A max_stren of 0 or a material value of "[]" rules the item out entirely.
            if (sysEquipVo.max_stren == 0 || sysEquipVo.material == "[]")
            {
                return false;
            }
            else if (pgoods.equip[0].stren!=0 && sysEquipVo.max_stren == pgoods.equip[0].stren)
            {
                // material is parsed into pairs of goods id and needed count. Only the first two
                // pairs are read, so the string must hold at least two.
                StringUtils.SingleKeyAndKeyPairArrayData goodsInfo = StringUtils.GetSingleKeyAndKeyPairArrayString(sysEquipVo.material);
                uint goodsId1 = Convert.ToUInt32(goodsInfo.kvList[0].Key);
                uint goodsId2 = Convert.ToUInt32(goodsInfo.kvList[1].Key);
                uint goodsNumNeed1 = Convert.ToUInt32(goodsInfo.kvList[0].Value);
                uint goodsNumNeed2 = Convert.ToUInt32(goodsInfo.kvList[1].Value);
                if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId1) >= goodsNumNeed1 &&
                    Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId2) >= goodsNumNeed2)
                {
                    return true;
                }
            }
            else
            {
                // stren may not reach the player's level: a level-30 player with stren 30 gets
                // false, while stren 29 goes on.
                if (MeVo.instance.Level<=pgoods.equip[0].stren)
                {
                    return false;
                }
                uint strenTodo = pgoods.equip[0].stren + 1u;//当前可强化等级，为其强化等级+1
                // dic.Count is treated as the highest configured level. With 100 entries, stren 99
                // gives 100 and goes on, while stren 100 gives 101 and stops.
                bool chk = strenTodo > dic.Count;
                if (chk)//如果配置表无对应要强化的等级
                {
                    return false;
                }
                SysStrenthVo vo = BaseDataMgr.instance.GetDataById<SysStrenthVo>(strenTodo);
                // solid and silver are parsed into integer arrays indexed by pos - 1, so pos 1
                // uses the first entry. Both the count of goods 100001 and gold must reach that
                // position's cost.
                if (Singleton<GoodsMode>.Instance.getGoodsCountInBag(100001) >= StringUtils.GetStringToInt(vo.solid)[sysEquipVo.pos - 1]
                    && MeVo.instance.gold >= StringUtils.GetStringToInt(vo.silver)[sysEquipVo.pos - 1])
                {
                    return true;
                }
            }
            return false;
        }
    }
}

/*
 * Keeps the update key for the goods detail panel and sends it to listeners through BaseMode's
 * DataUpdate when UpdateGoodsDetail is called.
 */
using UnityEngine;
using com.game.data;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.Role;

namespace Assets.Scripts.com.game.module.Role.Goods
{
    class GoodsDetailMode : BaseMode<GoodsDetailMode>
    {
        public readonly int UPDATE_GOODS_DETAIL = 1000;

        public GoodsDetailMode()
        {
        }

        public void UpdateGoodsDetail()
        {
            DataUpdate(UPDATE_GOODS_DETAIL);
        }
    }
}

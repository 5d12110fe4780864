/*
 * Holds the recycle shop's client-side state and sends its three requests. RecycleShopControl
 * delivers the replies through the Get... methods. These overwrite the stored list, refresh cost
 * or bought slot, then raise dataUpdated with one of the three UPDATE codes so RecycleShopView can
 * redraw. Slots are 1-based throughout, matching the numbers the view sends.
 */
using UnityEngine;
using com.game;
using com.game.manager;
using System.Collections.Generic;
using Proto;
using System.IO;
using com.game.consts;
using Com.Game.Module.Role;
using com.game.data;
using com.game.module.test;
using Com.Game.Module.Manager;
using com.game.module.Store;
using com.game.vo;

namespace Assets.Scripts.com.game.module.RecycleShop
{
    class RecycleShopModle : BaseMode<RecycleShopModle>
    {
        public const int UPDATESHOPLIST = 1;
        public const int UPDATEBUYGOODS = 2;
        public const int UPDATEREFRESH = 3;

        /// <summary>
        /// Null until the first shop-info reply arrives, and the view checks for that before
        /// drawing.
        /// </summary>
        private List<PCustomDataType.PRecycleItem> _listRecycleItem;    //回收商店物品信息
        public uint RefreshDiam;                                        // 刷新钻石 
        public byte pos;                                                // 商店位置

        // 商店物品信息
        public List<PCustomDataType.PRecycleItem> listRecycleItem
        {
            get
            {
                return _listRecycleItem;
            }
        }

        public void GetRecycleShopInfo(GoodsRecycleInfoMsg_5_13 message)
        {
            // Stores the message's own list reference, so each info reply replaces the list
            // wholesale rather than merging into it.
            _listRecycleItem = message.list;
            RefreshDiam = message.price;

            DataUpdate(UPDATESHOPLIST);
        }

        public void GetRecycleBuyGoodsInfo(GoodsDoRecycleMsg_5_14 message)
        {
            // The server's 1-based slot is kept for the view's UPDATEBUYGOODS handler. For
            // example, slot 3 clears _listRecycleItem[2].count, and the view treats a count of 0
            // as sold out.
            pos = message.pos;
            _listRecycleItem[pos-1].count = 0;
            DataUpdate(UPDATEBUYGOODS);
        }

        /// <summary>
        /// 请求回收物品信息
        /// </summary>
        public void Request5_13()
        {
            // Each request writes its payload into a fresh stream and sends it with module id 5
            // and the sub-id in the method's name. The reply comes back to the matching Fun_5_x
            // handler in RecycleShopControl.
            MemoryStream stream = new MemoryStream();
            Module_5.write_5_13(stream);
            AppNet.gameNet.send(stream, 5, 13);
        }

        /// <summary>
        /// 请求购买回收物品
        /// </summary>
        public void Request5_14(byte pos, uint goodsId)
        {
            MemoryStream stream = new MemoryStream();
            Module_5.write_5_14(stream, pos, goodsId);
            AppNet.gameNet.send(stream, 5, 14);
        }

        /// <summary>
        /// 请求刷新物品信息
        /// </summary>
        public void Request5_15()
        {
            MemoryStream stream = new MemoryStream();
            Module_5.write_5_15(stream);
            AppNet.gameNet.send(stream, 5, 15);
        }
    }
}

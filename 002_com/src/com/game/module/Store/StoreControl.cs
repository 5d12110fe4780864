/*
 * Connects the store model to the server. NetListener registers reply handlers for the shop list,
 * purchase and refresh. The three send methods write a request and send it as module 5 with
 * command 9, 10 or 11. Replies go to StoreMode, which caches the data and notifies listening
 * views.
 */
using System.IO;
using System.Collections.Generic;
using com.game.consts;
using com.game.manager;
using com.game.module.test;
using PCustomDataType;
using Proto;
using com.net;
using com.net.interfaces;
using com.game.Public.Message;


namespace com.game.module.Store
{
    public class StoreControl : BaseControl<StoreControl>
    {
        //构造函数
        public StoreControl()
        {

        }

        /// <summary>
        /// 监听协议返回
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD("1289", Fun_5_9);
            AppNet.main.addCMD("1290", Fun_5_10);
            AppNet.main.addCMD("1291", Fun_5_11);
            // NPC talk lines are built from the store config when the listeners are registered.
            Singleton<StoreMode>.Instance.InitSayContent();
        }

        /// <summary>
        /// 获取商店信息
        /// </summary>
        /// <param name="data"></param>
        private void Fun_5_9(INetData data)
        {
            GoodsShopInfoMsg_5_9 msg = new GoodsShopInfoMsg_5_9();
            msg.read(data.GetMemoryStream());

            List<PShopItem> items = msg.items;
            // The model sorts and caches the items with the refresh cost, currency and remaining
            // count, then raises UPDATE_GOODS.
            Singleton<StoreMode>.Instance.UpdateStoreItems((StoreShopConst.StoreType)msg.type, items, msg.moneyType, msg.money, msg.refreshCount);
        }

        private void Fun_5_10(INetData data)
        {
            GoodsBuyShopGoodsMsg_5_10 msg = new GoodsBuyShopGoodsMsg_5_10();
            msg.read(data.GetMemoryStream());
            // A non-zero code means the purchase failed; the model is left unchanged.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            // pos is the 1-based slot whose remaining count the model decrements.
            Singleton<StoreMode>.Instance.UpdateBuy((StoreShopConst.StoreType)msg.type, msg.pos);
        }

        private void Fun_5_11(INetData data)
        {
            GoodsRefreshShopMsg_5_11 msg = new GoodsRefreshShopMsg_5_11();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                // Only errors are reported here; this reply does not change the model.
                return;
            }
        }

        public void GetStoreInfo(StoreShopConst.StoreType storeType)
        {
            MemoryStream stream = new MemoryStream();
            // The payload carries only the shop type as a byte.
            Module_5.write_5_9(stream, (byte)storeType);
            AppNet.gameNet.send(stream, 5, 9);
        }

        public void RefreshStore(byte storeType)
        {
            MemoryStream stream = new MemoryStream();
            Module_5.write_5_11(stream, storeType);
            AppNet.gameNet.send(stream, 5, 11);
        }

        public void BuyGoods(byte storeType, byte pos, uint goodsId)
        {
            MemoryStream stream = new MemoryStream();
            Module_5.write_5_10(stream, storeType, pos, goodsId);
            AppNet.gameNet.send(stream, 5, 10);
        }
    }
}

/*
 * Routes the three recycle shop replies into RecycleShopModle. Each handler decodes its message
 * from the packet stream and passes it to the model, which raises the update event the view
 * listens to. The buy and refresh replies are dropped after their error code is shown if it is
 * nonzero. The shop-info reply has no result code and is always passed on.
 */
using UnityEngine;
using com.net.interfaces;
using com.game;
using com.game.module.test;
using com.game.Public.Message;
using Proto;

namespace Assets.Scripts.com.game.module.RecycleShop
{
    class RecycleShopControl : BaseControl<RecycleShopControl>
    {
        protected override void NetListener()
        {
            // Each key string is 5*256 plus the sub-id in its handler's name (1280 + 13 = 1293),
            // which matches the module 5 ids the model sends with.
            AppNet.main.addCMD("1293", Fun_5_13);
            AppNet.main.addCMD("1294", Fun_5_14);
            AppNet.main.addCMD("1295", Fun_5_15);
        }

        private void Fun_5_13(INetData data)
        {
            GoodsRecycleInfoMsg_5_13 msg = new GoodsRecycleInfoMsg_5_13();
            msg.read(data.GetMemoryStream());

            Singleton<RecycleShopModle>.Instance.GetRecycleShopInfo(msg);
        }

        private void Fun_5_14(INetData data)
        {
            GoodsDoRecycleMsg_5_14 msg = new GoodsDoRecycleMsg_5_14();
            msg.read(data.GetMemoryStream());

            // A nonzero code means the purchase failed, so the model's list stays untouched and no
            // sold-out update is raised.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            Singleton<RecycleShopModle>.Instance.GetRecycleBuyGoodsInfo(msg);
        }

        private void Fun_5_15(INetData data)
        {
            GoodsRefreshRecycleMsg_5_15 msg = new GoodsRefreshRecycleMsg_5_15();
            msg.read(data.GetMemoryStream());

            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            // 新数据 刷新
            Singleton<RecycleShopModle>.Instance.DataUpdate((int)RecycleShopModle.UPDATEREFRESH);
        }
    }
}

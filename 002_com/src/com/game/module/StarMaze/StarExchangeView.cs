/*
 * Exchange panel for the star maze. On open it wires the close, refresh and exchange buttons,
 * shows the bag count of goods 610333, and asks StarMazeControl for the exchange list. The reply
 * is stored in StarMazeMode.exchangeGoodsList and announced with ExchangeGoodsListUpdate, and
 * DataUpdated answers by rebuilding the item grid and the count. Refresh and exchange clicks only
 * send requests; what changes on screen comes back through the same mode events. GoodsMode goods
 * updates keep the count current between exchanges.
 */
using System.Collections.Generic;
using com.game.data;
using UnityEngine;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Role;
using Com.Game.Module.CommonNewItemsAlert;

namespace com.game.module.StarMaze
{
    /// <summary>
    /// 星之兑换视图
    /// </summary>
    public class StarExchangeView : BaseView<StarExchangeView>
    {
        private Button btn_close;
        private Button btn_refresh;
        private Button btn_exchange;
        private UILabel lab_currStone;

        /// <summary>
        /// Pool of ItemContainer cells built from the grid/item template and fetched by index in
        /// UpdateRewardList.
        /// </summary>
        private ItemAsynCreater itemList;

        public StarExchangeView() { }
        public override string url
        {
            get
            {
                return "UI/StarExchange/StarExchangeView.assetbundle";
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            btn_close = FindInChild<Button>("btn_close");
            btn_refresh = FindInChild<Button>("btn_refresh");
            btn_exchange = FindInChild<Button>("btn_exchange");
            lab_currStone = FindInChild<UILabel>("lab_currStone");
            // AddMissingComponent reuses a creator already on the grid, so a repeated Init does
            // not stack components.
            itemList = NGUITools.AddMissingComponent<ItemAsynCreater>(FindChild("grid"));
            itemList.itemTemplete = FindChild("grid/item");
        }

        protected override void HandleAfterOpenView()
        {
            // Handlers are assigned rather than added, so reopening the view replaces them instead
            // of adding duplicate calls.
            btn_close.onClick = delegate(GameObject e){ CloseView();};
            btn_refresh.onClick = OnRefreshClick;
            btn_exchange.onClick = OnExchangeClick;

            UpdateCurrStone(); 
            // The count is shown immediately. The list arrives later through Fun_74_4 and
            // DataUpdated, with the waiting view open in the meantime.
            Singleton<StarMazeControl>.Instance.ReqExchangeList();
        }

        void UpdateCurrStone()
        {
            // The text is the localized prefix followed directly by the count; with 12 in the bag,
            // the prefix is followed by 12.
            lab_currStone.text = LanguageManager.GetWord("StarExchangeView_100")+Singleton<GoodsMode>.Instance.getGoodsCountInBag(610333u);
        }

        public override void RegisterUpdateHandler()
        {
            // Each += here is undone by the matching -= in CancelUpdateHandler, so the two methods
            // must stay in step.
            Singleton<StarMazeMode>.Instance.dataUpdated += DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated += UpdateGoodsHandler;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<StarMazeMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<GoodsMode>.Instance.dataUpdated -= UpdateGoodsHandler;
        }
        public override void DataUpdated(object sender, int code)
        {
            if (code == StarMazeMode.ExchangeGoodsListUpdate)
            {
                UpdateRewardList();
                UpdateCurrStone();
            }
        }

        public void UpdateGoodsHandler(object sender, int code)
        {
            if (Singleton<GoodsMode>.Instance.UPDATE_GOODS == code)
            {
                UpdateCurrStone();
            }
        }

        void UpdateRewardList()
        {
            List<PCustomDataType.PKeyValue> list = Singleton<StarMazeMode>.Instance.exchangeGoodsList;
            for (int i = 0, len = list.Count; i < len; i++)
            {
                PCustomDataType.PKeyValue item = list[i];
                // Cell i always shows list entry i. Each cell is reinitialised before it is given
                // goods id key and count val.
                ItemContainer goodsItem = itemList.GetPoolItem<ItemContainer>(i);
                goodsItem.initContainer();
                goodsItem.setGoods(item.key);
                goodsItem.setItemCount((uint)item.val, true);
                goodsItem.updateGoodsSprite();
            }
            // Lays out the grid once, after all cells are filled.
            itemList.Reposition();
        }

        void OnRefreshClick(GameObject go)
        {
            // The reply in Fun_74_5 replaces the list and fires ExchangeGoodsListUpdate unless the
            // server returns an error code.
            Singleton<StarMazeControl>.Instance.ReqRefreshExchange();
        }

        void OnExchangeClick(GameObject go)
        {
            // Fun_74_3 shows the returned rewards in CommonNewItemsAlertView. It does not touch
            // this view's list.
            Singleton<StarMazeControl>.Instance.ReqExchange();
        }
    }   
}

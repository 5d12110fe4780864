/*
 * Displays the NPC shop: a pool of 20 goods rows cloned from one template, the player's diamond
 * balance, the next auto-refresh time and a paid refresh button. OpenView selects the NPC shop in
 * StoreMode and requests a fresh list when none is cached or the cached one has expired.
 * HandleAfterOpenView then draws whatever is cached. The server reply arrives later, so the rows
 * are redrawn through the StoreMode and RoleMode dataUpdated events subscribed in
 * RegisterUpdateHandler. Clicking a row passes that slot's goods to the shared StoreShopAlertView.
 */
using System;
using System.Collections.Generic;
using com.game.consts;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using UnityEngine;
using com.game.utils;
using com.game.data;
using com.game.module.Mail;
using Com.Game.Module.Manager;

namespace com.game.module.Store
{
    public class NPCShopView : BaseView<NPCShopView>
    {
        //刷新按钮
        private Button btn_refresh;
        //大头像按钮
        private Button btn_npcHead;

        //通货物品列表
        private List<Transform> commonGoodsList;
        private UIScrollView commonGoodsListScrollView;
        private UIGrid commonGoodsGrid;
        /// <summary>
        /// Template row that initClick clones; it also serves as the first row of the pool.
        /// </summary>
        private GameObject shopItem;

        //其他文本，刷新时间文本框，等级保护文本，下个时间刷新时间文本框
        private UILabel refreshLabel;

        private UILabel moneyValueLabel;		//货币额度
        /// <summary>
        /// Makes StoreShopAlertView.Init run only once for this view instance.
        /// </summary>
        private bool isInstantiationAlertView = false;

        public override string url
        {
            get { return "UI/Mall/NPCShopView.assetbundle"; }
        }
        //商品列表
        private List<PShopItem> storeItems;
        /// <summary>
        /// When set, the next goods redraw skips repositioning the grid and keeps the scroll
        /// position. showRightGoods resets it to false after every redraw.
        /// </summary>
        public bool isClickBuy = false;//是否点击购买商品

        /// <summary>
        /// Diamond balance cached by updateMoneyInfo. Price colors read MeVo through
        /// GetMyMoneyByType instead.
        /// </summary>
        private long myMoney = 0;

        private bool bMove;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override int panelID
        {
            get { return 85; }
        }
        #region over
        protected override void Init()
        {
            // Order matters: initView creates the row list, the template and the refresh button
            // that initClick and initTextLanguage then use.
            initView();
            initClick();
            initTextLanguage();
        }

        /**
         * 初始化界面
         * 
         */

        private void initView()
        {

            //刷新按钮
            btn_refresh = FindInChild<Button>("duihuan/StoreView/mainView/temp/btn_refresh");

            //返回
            Button btn_back = FindInChild<Button>("btn_close");
            btn_back.onClick = (go) => { CloseView(); };


            //刷新时间
            refreshLabel = FindInChild<UILabel>("duihuan/StoreView/mainView/temp/txt_refresh");

            //货币数量
            moneyValueLabel = FindInChild<UILabel>("duihuan/StoreView/mainView/temp/moneyValue");

            //通货物品列表
            commonGoodsListScrollView = FindInChild<UIScrollView>("duihuan/StoreView/mainView/right/goodsListContainer");
            commonGoodsGrid = FindInChild<UIGrid>("duihuan/StoreView/mainView/right/goodsListContainer/grid");
            // The existing child "01" is both the clone template and the first row.
            shopItem = FindChild("duihuan/StoreView/mainView/right/goodsListContainer/grid/01");
            commonGoodsList = new List<Transform>();
            commonGoodsList.Add(shopItem.GetComponent<Transform>());
            shopItem.SetActive(true);

            // After each grid layout, the scroll view jumps back to its start.
            commonGoodsGrid.onReposition += commonGoodsListScrollView.ResetPosition;
        }

        //设置详情单击
        private void initClick()
        {
            // Grows the pool to 20 rows; starting from the one template row, that means 19 clones.
            // A shop with more than 20 goods shows only the first 20.
            while (commonGoodsList.Count < 20)
            {
                GameObject go = NGUITools.AddChild(commonGoodsGrid.gameObject, shopItem.gameObject);
                Transform newItem = go.GetComponent<Transform>();

                commonGoodsList.Add(newItem);
            }

            foreach (Transform item in this.commonGoodsList)
            {
                Button commonItem = item.gameObject.GetComponent<Button>();
                // All rows share one handler, which works out the slot from the clicked row.
                commonItem.onClick = commonItemOnClick;
            }

            btn_refresh.onClick = refreshOnClick;
        }

        //调整文本到相应的语言
        private void initTextLanguage()
        {
            //刷新按钮
            btn_refresh.label.text = LanguageManager.GetWord("StoreShopView.refresh");
        }

        /**
        * 关闭界面
        * @param go
        * 
        */

        private void closeOnClick(GameObject go)
        {
            CloseView();
        }

        /**
         * 刷新界面
         * @param go
         * 
         */
        private void refreshOnClick(GameObject go)
        {
            
            RefreshVo vo = Singleton<StoreMode>.Instance.GetRefreshInfo(StoreShopConst.StoreType.SHOPTYPE_NPCSHOP);
            // No cached refresh info, or a refresh currency type of 0, means no paid refresh is
            // offered, so only a notice is shown.
            if (vo == null || vo.moneyType == 0)
            {
                com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("StoreShopView.refreshOver"), MessageManager.ShowType.NORMAL);
            }
            else
            {
                // The tip is built from the refresh cost, its currency name and the remaining
                // refresh count, all from the RefreshVo cached by StoreMode.
                string tip = LanguageManager.GetWord("StoreShopView.refreshTip1") +
                        vo.money + VoUtils.GetMoneyType(vo.moneyType) +
                        LanguageManager.GetWord("StoreShopView.refreshTip21") +
                        vo.num + LanguageManager.GetWord("StoreShopView.refreshTip22");

                // Only the confirm button triggers a request; no cancel callback is passed.
                ConfirmMgr.Instance.ShowCommonAlert(tip
                    , "STROE_REFRESH"
                    , refreshSureOnClick
                    , LanguageManager.GetWord("ConfirmView.Ok")
                    , null
                    , LanguageManager.GetWord("ConfirmView.Cancel")
                    );
            }

        }

        /**
         * 刷新界面
         * @param go
         * 
         */
        private void refreshSureOnClick()
        {
            StoreShopConst.StoreType type = StoreShopConst.StoreType.SHOPTYPE_NPCSHOP;
            // StoreControl handles the reply and shows an error code if the refresh fails.
            Singleton<StoreControl>.Instance.RefreshStore((byte)type);
        }

        /***
         * 
         * 取消按钮
         * 
         * **/
        private void refreshCancelOnClick(GameObject go)
        {
            DateTime t = TimeUtil.GetServerDateTime();
        }

        /***
         * 打开界面回调
         * 
         * **/
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();

            StoreShopConst.StoreType type = StoreShopConst.StoreType.SHOPTYPE_NPCSHOP;

            //初始化页面
            //1.金币，钻石信息
            //2.初始化购买物品
            instanticationAlertView();
            // updateMoneyInfo also redraws the goods, so the rows are drawn twice when the view
            // opens.
            updateMoneyInfo();
            // If the list has not arrived yet, showRightGoods leaves the rows untouched and the
            // dataUpdated handler fills them later.
            showRightGoods();
            updateOtherInfo();
        }

        /**
         * 打开界面
         * 
         */
        public override void OpenView()
        {
            // shopType must be set first, because CheckAndGetStoreItems reads it to decide whether
            // to request the list.
            Singleton<StoreMode>.Instance.shopType = StoreShopConst.StoreType.SHOPTYPE_NPCSHOP;
            Singleton<StoreMode>.Instance.CheckAndGetStoreItems();
            // The list request is asynchronous, so the base open goes ahead with whatever is
            // cached.
            base.OpenView();
        }

        /***
         * 关闭界面回调
         * 
         * **/
        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();

            // Resetting the flag lets the first redraw after reopening reposition the grid.
            isClickBuy = false;
        }

        /**
         * 清理数据
         * 
         * */
        public override void Clear()
        {
            if (this.commonGoodsList != null)
            {
                // Drops only the row references; the row objects stay in the view hierarchy.
                this.commonGoodsList.Clear();
            }
            base.Clear();
        }

        /**
         * 销毁内存
         *
         * */
        public override void Destroy()
        {
            base.Destroy();
        }

        /***
         * 
         * 更新界面
         * **/
        public override void Update()
        {
            base.Update();
        }

        /***
         * 
         * 注册界面更新
         * **/
        public override void RegisterUpdateHandler()
        {
            // These subscriptions must be undone with the same handlers in CancelUpdateHandler, or
            // the events keep calling into this view.
            Singleton<StoreMode>.Instance.dataUpdated += updateCommonGoodsHandler;
            Singleton<Com.Game.Module.Role.RoleMode>.Instance.dataUpdated += updateRoleMoneyInfoHandler;
        }

        /***
         * 
         * 取消界面更新
         * **/
        public override void CancelUpdateHandler()
        {
            Singleton<StoreMode>.Instance.dataUpdated -= updateCommonGoodsHandler;
            Singleton<Com.Game.Module.Role.RoleMode>.Instance.dataUpdated -= updateRoleMoneyInfoHandler;
        }

        //刷新我的货币信息
        private void updateMoneyInfo()
        {
            // The balance label shows only diamonds, even though some prices may be in gold.
            this.myMoney = MeVo.instance.diamond;
            moneyValueLabel.text = myMoney.ToString();
            // Redrawing the goods updates the green/red price colors for the new balance.
            showRightGoods();
        }

        /**
         * 刷新通货处理，
         * 
         * */
        private void updateRoleMoneyInfoHandler(System.Object sender, int code)
        {
            // Only fortune changes in RoleMode trigger a refresh; other role updates are ignored.
            if (Singleton<Com.Game.Module.Role.RoleMode>.Instance.UPDATE_FORTUNE == code)
            {
                updateMoneyInfo();
            }
        }

        /**
         * 更新其他信息
         * 
         * */
        private void updateOtherInfo()
        {
            // Appends a localized phrase for the next fixed refresh slot, which
            // GetNexRefreshTimeStr picks from the server hour.
            refreshLabel.text = LanguageManager.GetWord("StoreShopView.nextAutoRefresh") + Singleton<StoreMode>.Instance.GetNexRefreshTimeStr();
        }

        /**
         * 刷新商品列表处理，
         * 
         * */
        private void updateCommonGoodsHandler(System.Object sender, int code)
        {
            // The code argument is ignored, so both list updates and purchase updates redraw the
            // text and every row.
            updateOtherInfo();
            showRightGoods();
        }

        private void showRightGoods()
        {
            StoreMode sm = Singleton<StoreMode>.Instance;
            List<PShopItem> items = sm.GetStoreItems(sm.shopType);
            // Nothing is drawn until StoreMode holds a list for the current shop type.
            if (items == null) return;
            int gridNum = sm.GetGridNum();
            for (int i = 0; i < commonGoodsList.Count; i++)
            {
                Transform item = commonGoodsList[i];
                // Each row is first re-enabled, then shows items[i] if that item exists or is
                // hidden otherwise. With 7 goods, rows 0 to 6 are shown and rows 7 to 19 are
                // hidden.
                item.gameObject.SetActive(true);
                if (i < items.Count)
                {
                    updateCommonGoods(item, items[i]);
                }
                else
                {
                    item.gameObject.SetActive(false);
                }
            }
            // Skipped after a purchase so the list does not scroll back to the top.
            if (!this.isClickBuy) this.commonGoodsGrid.Reposition();
            this.isClickBuy = false;
        }

        /**
        * 刷新通货物品,
        * 
        * */
        private void updateCommonGoods(UnityEngine.Transform item, PShopItem shopInfo)
        {
            string itemName = string.Empty;

            // The ItemContainer is added the first time a row is drawn and reused afterwards.
            ItemContainer tpl = NGUITools.AddMissingComponent<ItemContainer>(item.FindChild("item").gameObject).initContainer();
            tpl.setGoods(shopInfo.goodsId, 0, true);
            tpl.updateGoodsSprite();
            UISprite tplIcon = NGUITools.FindInChild<UISprite>(tpl.gameObject, ItemContainer.IC_ICON);
            // A count of 0 marks the goods as sold out: the icon is grayed and the sellout sprite
            // is shown.
            NGUITools.SetSpriteGray(tplIcon, shopInfo.count == 0);

            NGUITools.SetActive(NGUITools.FindInChild<UISprite>(item.gameObject, "sellout"), shopInfo.count == 0);
            UILabel allNum = NGUITools.FindInChild<UILabel>(item.gameObject, "allNum");
            // The bracketed hex is an NGUI color tag that colors the count text after it.
            allNum.text = LanguageManager.GetWord("NPCShopView_100") + "[03cc04]" + shopInfo.count + "/" + shopInfo.countLimit;
            // The stock label appears only for goods of type 2 that still have stock left.
            NGUITools.SetActive(allNum, shopInfo.type == 2 && shopInfo.count > 0);

            Color nameColor;
            GoodsConst.GetNameColor(shopInfo.goodsId, out itemName, out nameColor);

            UILabel labelName = item.FindChild("mz").GetComponent<UILabel>();
            // Shows the name and bundle size in the color GoodsConst returns; a bundle of 10 reads
            // name×10.
            labelName.text = itemName + "×" + shopInfo.num;
            labelName.color = nameColor;

            UILabel labelPrice = item.FindChild("price").GetComponent<UILabel>();
            labelPrice.text = "" + shopInfo.price;
            // Green when the player's balance in the price currency covers the price, red
            // otherwise. Currencies other than gold and diamond count as 0, so any price above 0
            // in them shows red.
            labelPrice.color = GetMyMoneyByType(shopInfo.priceType) >= shopInfo.price ? ColorConst.FONT_GREEN : ColorConst.FONT_RED;

            setGoodsCostIcon(item, shopInfo);
        }

        private long GetMyMoneyByType(byte moneyType)
        {
            // Maps the price currency byte to the player's matching balance; unknown types give 0.
            if (moneyType == (byte)StoreShopConst.MoneyType.Gold)
            {
                return MeVo.instance.gold;
            }
            else if (moneyType == (byte)StoreShopConst.MoneyType.Diamond)
            {
                return MeVo.instance.diamond;
            }
            else
            {
                return 0;
            }
        }

        /**
         * 更新货币类型图片
         * @param item商品条目
         * @param shopInfo商品信息
         * 
         * */
        private void setGoodsCostIcon(Transform item, PShopItem shopInfo)
        {
            UIAtlas atlas = Singleton<AtlasManager>.Instance.GetAtlas("common");
            //更新物价图片
            UISprite costIconSprite = item.FindChild("jb").GetComponent<UISprite>();
            // The common atlas is assigned before the sprite name, so the name resolves in that
            // atlas.
            item.FindChild("jb").GetComponent<UISprite>().atlas = atlas;
            costIconSprite.spriteName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)shopInfo.priceType);
        }

        //通用物品单击
        private void commonItemOnClick(GameObject go)
        {
            // 100 marks "not found". A found slot is stored 1-based to match the PShopItem
            // positions the server uses.
            byte pos = 100;
            ItemContainer itemContainer = go.transform.FindChild("item").gameObject.GetComponent<ItemContainer>();

            for (byte i = 0; i < commonGoodsList.Count; i++)
            {
                // Finds the clicked row by comparing ItemContainer instances; the row at index 2
                // gives pos 3.
                if (commonGoodsList[i].FindChild("item").gameObject.GetComponent<ItemContainer>() == itemContainer)
                {
                    pos = (byte)(i + 1);
                    break;
                }
            }

            StoreMode sm = Singleton<StoreMode>.Instance;
            List<PShopItem> items = sm.GetStoreItems(sm.shopType);
            // Nothing happens if the row was not found or no list is cached.
            if (pos == 100 || items == null) return;
            PShopItem shopInfo = items[pos - 1];
            // Sold-out goods do not open the purchase dialog.
            if (shopInfo.count == 0) return;

            clickOpenTips(itemContainer.GoodsId, pos, shopInfo);
        }

        /**
         * 点击物品弹出提示物品信息
         * @param GoodsId物品Id
         * 
         * */
        private void clickOpenTips(uint GoodsId, byte pos, PShopItem shopItem)
        {
            SysEquipVo equipVo = null;
            SysItemVo goodsVo = null;

            // Equipment and ordinary items come from different config tables. Only one of them is
            // looked up, and the other value stays null.
            if (GoodsConst.IsEquip(GoodsId))
            {
                equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(GoodsId);
            }
            else
            {
                goodsVo = BaseDataMgr.instance.GetDataById<SysItemVo>(GoodsId);
            }
            // Passes the balance in the goods' price currency to the dialog together with the slot
            // and goods data.
            Singleton<StoreShopAlertView>.Instance.setCurrentGoods(pos, shopItem, goodsVo, equipVo, GetMyMoneyByType(shopItem.priceType));
        }

        /**
         * 实例化AlertView界面
         * 
         * */
        private void instanticationAlertView()
        {
            if (!isInstantiationAlertView)
            {
                // Builds the alert view on this view's alertView child, so the view hierarchy must
                // already exist.
                Singleton<StoreShopAlertView>.Instance.Init(NGUITools.FindChild(this.gameObject, "duihuan/StoreView/alertView"));
            }
            this.isInstantiationAlertView = true;
        }

        private void onCloseClick(GameObject obj)
        {
            CloseView();
        }
        #endregion
    }
}

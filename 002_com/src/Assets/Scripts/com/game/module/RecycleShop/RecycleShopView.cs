/*
 * Shows the recycle shop: a fixed grid of item cells, a refresh button and a purchase dialog.
 * Opening the view asks the model for the shop list. The grid is filled either right after opening
 * or by the model's UPDATESHOPLIST event, whichever finds the list present. Clicking a cell maps
 * it back to its 1-based slot, fills the dialog and stores the slot, goods id and entry. The buy
 * button sends those stored values, and the model's UPDATEBUYGOODS event then closes the dialog,
 * shows the reward and marks that cell sold out. A refresh goes through a confirmation showing its
 * diamond cost.
 */
using UnityEngine;
using com.game.module.test;
using com.game.manager;
using System.Collections.Generic;
using com.game.Public.Confirm;
using com.game.module.Store;
using com.game.data;
using com.game.consts;
using Proto;
using Com.Game.Module.LuckDraw;
using Com.Game.Module.Manager;
using com.game.vo;
using Com.Game.Module.Role;
using com.game.Public.Message;

namespace Assets.Scripts.com.game.module.RecycleShop
{
    class RecycleShopView : BaseView<RecycleShopView>
    {
        // 回收 常量设置 
        private const int gridNum = 11;

        // 回收 成员变量设置
        private byte buyPos = 0;
        /// <summary>
        /// buyPos and buyGoodsId hold the slot and goods id of the entry last shown in the dialog,
        /// and buyGoods sends them as they stand.
        /// </summary>
        private uint buyGoodsId = 0;

        private Button btn_refresh;                 // 刷新商店按钮
        private UILabel refreshLabel;               // 刷新时间
        private UILabel moneyValueLabel;            // 银两（钻石）

        private List<Transform> GoodsList;          // 商店物品列表
        private UIScrollView ScrollView;            // 商店物品滑动条
        private UIGrid GoodsGrid;                   // 商店网格 
        private GameObject shopItem;                // 商店物品预制
        private UILabel itemName;                   // 商店物品名称
        private UILabel itemPrice;                  // 商店物品原价

        private GameObject BuyView;                 // 购买界面 
        private GameObject BuyViewitemObj;          // 购买界面物品容器
        private UILabel buyName;                    // 购买界面物品名称
        private UILabel buyNum;                     // 购买界面兑换物拥有数量
        private UILabel buyPrice;                   // 购买界面物品兑换价格
        private UILabel buyDesc;                    // 购买界面物品描述
        private UILabel lbldesc;                    // 回收商店 说明

        /// <summary>
        /// The entry last shown in the dialog, kept so the success message can name its reward once
        /// the reply arrives.
        /// </summary>
        private PCustomDataType.PRecycleItem buyShopInfo;      // 购买物品信息
       
        public RecycleShopView()
        { }

        public override string url
        {
            get
            {
                return "UI/Mall/RecycleShopView.assetbundle";
            }
        }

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
            get
            {
                return 118;
            }
        }

        protected override void Init()
        {
            this.FindInChild<Button>("btn_close").onClick = (go) =>
            {
                CloseView();
            };

            // 回收商店 说明
            this.FindInChild<UIWidgetContainer>("duihuan/StoreView/mainView/temp/rule").onClick = (go) =>
            {
                global::com.game.Public.Rules.RulesView.instance.ShowWindow(118);
            };

            this.FindInChild<Button>("duihuan/StoreView/mainView/temp/btn_open").onClick = (go) =>
            {
                ViewManager.CloseAllView();
                Singleton<LuckDrawView>.Instance.OpenView();
            };

            btn_refresh = this.FindInChild<Button>("duihuan/StoreView/mainView/temp/btn_refresh");
            btn_refresh.onClick = refreshOnClick;
            refreshLabel = this.FindInChild<UILabel>("duihuan/StoreView/mainView/temp/txt_refresh");
            moneyValueLabel = this.FindInChild<UILabel>("duihuan/StoreView/mainView/temp/moneyValue");

            ScrollView = this.FindInChild<UIScrollView>("duihuan/StoreView/mainView/right/goodsListContainer");
            GoodsGrid = this.FindInChild<UIGrid>("duihuan/StoreView/mainView/right/goodsListContainer/grid");
            // The template cell is itself the first slot, so it is kept in GoodsList and activated
            // rather than used only as a prefab.
            shopItem = this.FindChild("duihuan/StoreView/mainView/right/goodsListContainer/grid/01");

            GoodsList = new List<Transform>();
            GoodsList.Add(shopItem.GetComponent<Transform>());
            shopItem.SetActive(true);

            // 添加排序监听事件
            GoodsGrid.onReposition += ScrollView.ResetPosition;
           
            // Clones the template 11 times, giving 12 cells indexed 0 to 11. Each cell's index + 1
            // is the slot number exchanged with the server.
            for (int i = 0; i < gridNum; i++)
            {
                GameObject go = GoodsGrid.gameObject.AddChild(shopItem.gameObject);
                GoodsList.Add(go.GetComponent<Transform>());
            }

            // 添加购买界面
            foreach (Transform item in GoodsList)
            {
                // Every cell shares one handler, and shopItemOnClick works out which cell was
                // clicked from the GameObject it receives.
                item.transform.GetComponent<Button>().onClick = shopItemOnClick;
            }

            BuyView = this.FindChild("duihuan/StoreView/alertView");
            // The purchase dialog starts hidden and is shown only by updateBuyViewInfo.
            BuyView.SetActive(false);

            BuyViewitemObj = this.FindChild("duihuan/StoreView/alertView/topleft");
            BuyViewitemObj.AddMissingComponent<ItemContainer>().initContainer();

            this.FindInChild<Button>("duihuan/StoreView/alertView/btn_close").onClick = (go) =>
            {
                BuyView.SetActive(false);
            };
            this.FindInChild<Button>("duihuan/StoreView/alertView/btn_buy").onClick = buyGoods;

            buyName = this.FindInChild<UILabel>("duihuan/StoreView/alertView/name");
            buyNum = this.FindInChild<UILabel>("duihuan/StoreView/alertView/count");
            buyPrice = this.FindInChild<UILabel>("duihuan/StoreView/alertView/price");
            buyDesc = this.FindInChild<UILabel>("duihuan/StoreView/alertView/des");
            lbldesc = this.FindInChild<UILabel>("duihuan/StoreView/alertView/text_panel/Label");
        }

        protected override void HandleAfterOpenView()
        {
            // If the shop-list reply has not arrived yet, updateShopItemInfo returns early and the
            // grid is left for the UPDATESHOPLIST event to fill.
            updateMoneyInfo();
            updateOtherInfo();
            updateShopItemInfo();
        }

        public override void OpenView()
        {
            // The list request is sent before the base open. Whichever comes first, the reply or
            // the opened view, one of the two updateShopItemInfo calls finds the list.
            Singleton<RecycleShopModle>.Instance.Request5_13();

            base.OpenView();
        }

        public override void RegisterUpdateHandler()
        {
            // Uses the same method reference as CancelUpdateHandler, so the -= there removes
            // exactly this subscription.
            Singleton<RecycleShopModle>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<RecycleShopModle>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Each model code redraws only its own part. A new list redraws every cell, a purchase
            // marks one cell, and a refresh only re-reads the diamond balance.
            if (code == RecycleShopModle.UPDATESHOPLIST)
            {
                updateShopItemInfo();
            }
            else if(code == RecycleShopModle.UPDATEBUYGOODS)
            {
                // pos is the slot from the server reply, which the model stored just before
                // raising this event.
                updateItemBuyAfter(Singleton<RecycleShopModle>.Instance.pos);
            }
            else if(code == RecycleShopModle.UPDATEREFRESH)
            {
                updateMoneyInfo();
            }
        }

        #region 各事件分别监听
        private void refreshOnClick(GameObject go)
        {
            uint diam = Singleton<RecycleShopModle>.Instance.RefreshDiam;
            // Inserts the refresh cost from the last shop-info reply into the localized prompt.
            // Only the confirm button goes on to send the refresh request.
            string content = string.Format(LanguageManager.GetWord("RecycleShopView_100"), diam.ToString());
            ConfirmMgr.Instance.ShowCommonAlert(content, "STROE_REFRESH",
                refreshSureOnClick, LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
        }

        // 刷新时请求
        private void refreshSureOnClick()
        {
            Singleton<RecycleShopModle>.Instance.Request5_15();
        }

        #endregion

        #region 更新界面信息
        private void updateMoneyInfo()
        {
            moneyValueLabel.text = MeVo.instance.diamond.ToString();
        }

        private void updateOtherInfo()
        {
            // The next-refresh time comes from StoreMode, not from this shop's model.
            refreshLabel.text = LanguageManager.GetWord("StoreShopView.nextAutoRefresh") + Singleton<StoreMode>.Instance.GetNexRefreshTimeStr();
        }

        private void updateShopItemInfo()
        {
            List<PCustomDataType.PRecycleItem> listRecycleItem = Singleton<RecycleShopModle>.Instance.listRecycleItem;
            if (listRecycleItem == null)
                return;
            int item_num = listRecycleItem.Count;
            // Walks every cell rather than every entry. With 8 entries, cells 0–7 are shown and
            // filled and cells 8–11 are hidden; an empty list hides all 12.
            for (int i = 0; i < GoodsList.Count; i++)
            {
                if (i < item_num)
                {
                    GoodsList[i].gameObject.SetActive(true);
                    updateGoodsInfo(GoodsList[i], listRecycleItem[i]);
                }
                else
                {
                    GoodsList[i].gameObject.SetActive(false);
                }
            }
        }

        // 刷新商店物品
        private void updateGoodsInfo(Transform item, PCustomDataType.PRecycleItem shopInfo)
        {
            // AddMissingComponent reuses the container after the first fill, so redrawing the grid
            // does not stack components.
            ItemContainer itemContainer = item.FindChild("item").gameObject.AddMissingComponent<ItemContainer>().initContainer();
            itemContainer.setGoods(shopInfo.chipId, 0, true);
            itemContainer.updateGoodsSprite();
            UISprite icon = NGUITools.FindInChild<UISprite>(itemContainer.gameObject, ItemContainer.IC_ICON);
            // A count of 0 means sold out: the icon is grayed and the sellout marker shown. For
            // any other count both are cleared, so a cell reused for a new list is reset.
            NGUITools.SetSpriteGray(icon, shopInfo.count == 0);
            (item.gameObject.FindInChild<UISprite>("sellout") as UIRect).SetActive(shopInfo.count == 0);

            string strName = string.Empty;
            Color nameColor;
            GoodsConst.GetNameColor(shopInfo.chipId, out strName, out nameColor);
            UILabel itemName = item.FindChild("mz").GetComponent<UILabel>();
            // The name line shows the chipId item with chipNum, colored by GoodsConst. The price
            // line shows the rewardGoods item with rewardNum, wrapped in NGUI color markup
            // [B258F7]...[-].
            itemName.text = strName + "×" + shopInfo.chipNum;
            itemName.color = nameColor;

            UILabel itemPrice = item.FindChild("price").GetComponent<UILabel>();
            SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(shopInfo.rewardGoods);
            itemPrice.text = "[B258F7]" + itemVo.name + "×" + shopInfo.rewardNum + "[-]";
           
        }

        // 查看点击的物品信息
        private void shopItemOnClick(GameObject go)
        {
            // 100 marks "not found", since a real slot is at most 12.
            byte pos = 100;
            ItemContainer clickGoods = go.transform.FindChild("item").gameObject.GetComponent<ItemContainer>();
            // Finds the clicked cell by comparing each cell's item ItemContainer with the clicked
            // one's. A match at index i gives slot i + 1, so the third cell is slot 3.
            for (byte i = 0; i < GoodsList.Count; i++)
            {
                if (GoodsList[i].FindChild("item").gameObject.GetComponent<ItemContainer>() == clickGoods)
                {
                    pos = (byte)(i + 1);
                    break;
                }
            }

            List<PCustomDataType.PRecycleItem> listRecycleItem = Singleton<RecycleShopModle>.Instance.listRecycleItem;
            // Ignores the click when no cell matched or when the list has not arrived yet.
            if (pos == 100 || listRecycleItem == null) return;
            PCustomDataType.PRecycleItem shopInfo = listRecycleItem[pos - 1];
            // Sold-out entries do not open the dialog, so a purchase can only start on an entry
            // whose count is above 0.
            if (shopInfo.count == 0) return;       

            updateBuyViewInfo(pos, shopInfo);
        }

        // 购买界面 信息
        private void updateBuyViewInfo(byte pos, PCustomDataType.PRecycleItem shopInfo)
        {
            BuyView.SetActive(true);
            SysEquipVo equipVo = null;
            SysItemVo itemVo = null;

            uint goodsId = shopInfo.chipId;

            // Equipment and other goods come from different data tables. Name, quality color,
            // description and the dialog icon are read from SysEquipVo or SysItemVo by the chip
            // id.
            if (GoodsConst.IsEquip(goodsId))
            {
                equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(goodsId);
                Singleton<ItemManager>.Instance.InitItem(BuyViewitemObj, (uint)equipVo.id, ItemType.Equip);
                buyName.text = equipVo.name + "×" + shopInfo.chipNum.ToString();
                buyName.color = GoodsConst.ConvertColor(equipVo.color);
                buyDesc.text = equipVo.desc;
            }
            else
            {
                itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(goodsId);
                Singleton<ItemManager>.Instance.InitItem(BuyViewitemObj, (uint)itemVo.id, ItemType.BaseGoods);
                buyName.text = itemVo.name + "×" + shopInfo.chipNum.ToString();
                buyName.color = GoodsConst.ConvertColor(itemVo.color);
                buyDesc.text = itemVo.desc;
            }

            // The reward is always looked up as a SysItemVo, and its description fills the
            // dialog's explanation label.
            SysItemVo rewardVo = BaseDataMgr.instance.GetDataById<SysItemVo>(shopInfo.rewardGoods);
            buyPrice.text = LanguageManager.GetWord("RecycleShopView_200") +
                            "[B258F7]" + rewardVo.name + "×" + shopInfo.rewardNum.ToString() + "[-]";

            lbldesc.text = rewardVo.desc;

            // Shows how many of the chip item the player holds in the bag.
            int num = Singleton<GoodsMode>.Instance.getGoodsCountInBag(goodsId);
            buyNum.text = string.Format(LanguageManager.GetWord("RecycleShopView_300"), num.ToString());         
            // Stored after the dialog is filled, for buyGoods and updateItemBuyAfter to read.
            buyPos = pos;
            buyGoodsId = goodsId;
            buyShopInfo = shopInfo;
        }

        // 购买商品成功后
        private void updateItemBuyAfter(byte pos)
        {
            BuyView.SetActive(false);
            // The reward message uses the entry last shown in the dialog. The sold-out mark below
            // uses the slot passed in from the server reply.
            if (buyShopInfo != null)
            {
                SysItemVo rewardVo = BaseDataMgr.instance.GetDataById<SysItemVo>(buyShopInfo.rewardGoods);
                MessageManager.Show(LanguageManager.GetWord("RecycleShopView_400")+ rewardVo.name + "[03cc04]X" + buyShopInfo.rewardNum, MessageManager.ShowType.NORMAL);
            }

            (GoodsList[pos - 1].gameObject.FindInChild<UISprite>("sellout") as UIRect).SetActive(true);
        }

        #endregion

        private void buyGoods(GameObject go)
        {
            // Sends the stored slot and goods id. The reply goes through RecycleShopControl, and
            // on success the UPDATEBUYGOODS event closes the dialog.
            Singleton<RecycleShopModle>.Instance.Request5_14(buyPos, buyGoodsId);
        }
    }
}

/*
 * Runs the shop window, which lists up to twenty goods for the shop type held in StoreMode and
 * lets the player buy items or refresh the stock. OpenView stores the shop type and asks StoreMode
 * for items before the base view opens. After opening, the purchase popup is set up once, the
 * balance of that shop's currency is read, the slots are filled, and the tower and guild shops
 * request their currency from other modes. Data events from StoreMode and several other modes are
 * subscribed while handlers are registered, and they lead back to updateMoneyInfo or
 * showRightGoods. A slot click is mapped to a 1-based position and handed, with the item and the
 * balance, to StoreShopAlertView; a successful buy only marks that slot as sold out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Com.Game.Module.Manager;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Role;
using Com.Game.Module.ClimbTower;
using Com.Game.Module.Guild;
using Com.Game.Module.PvpDuel;
using PCustomDataType;
using com.game.consts;
using com.game.utils;
using com.game.vo;
using com.game.module.Experience;

namespace com.game.module.Store
{
    public class StoreShopView : BaseView<StoreShopView>
    {
        private Button btn_refresh;

        private Button btn_npcHead;

        /// <summary>
        /// Slot transforms in grid order; slot i shows server item i, and its 1-based position i+1
        /// is what buy requests carry.
        /// </summary>
        private List<Transform> commonGoodsList;

        private UIScrollView commonGoodsListScrollView;
        private UIGrid commonGoodsGrid;

        private GameObject shopItem;

		private UILabel refreshLabel;
		private UILabel moneyValueLabel;


	    private UILabel titleLabel;

	    private UISprite moneyIcon;

        private UISprite npcSayLabel;


        /// <summary>
        /// Guards StoreShopAlertView.Init so it runs only on the first open.
        /// </summary>
        private bool isInstantiationAlertView = false;

        private List<PShopItem> storeItems;

		/// <summary>
		/// Set by StoreShopAlertView after a buy; the next showRightGoods skips the grid Reposition
		/// once and then clears the flag.
		/// </summary>
		public bool isClickBuy = false;

		/// <summary>
		/// Balance in the current shop's currency, set by updateMoneyInfo and used to colour the
		/// prices.
		/// </summary>
		private long myMoney;

        private bool bMove;

        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }

        public override bool IsFullUI
        {
            get
            {
                return false;
            }
        }

        public override bool isDestroy
        {
            get { return false; }
        }

        protected override void Init()
        {
            this.initView();
            this.initClick();
            this.initTextLanguage();
        }

        private void initView()
        {	
            btn_refresh = FindInChild<Button>("mainView/btn_refresh");
            refreshLabel = FindInChild<UILabel>("mainView/txt_refresh");
		    npcSayLabel = FindInChild<UISprite>("mainView/npctalk");
            moneyIcon = FindInChild<UISprite>("mainView/jb");
            moneyValueLabel = FindInChild<UILabel>("mainView/moneyValue");
            commonGoodsListScrollView = FindInChild<UIScrollView>("mainView/right/goodsListContainer");
            commonGoodsGrid = FindInChild<UIGrid>("mainView/right/goodsListContainer/grid");
            // Template slot 01 becomes the first entry itself, and initClick clones it for the
            // rest.
            shopItem = FindChild("mainView/right/goodsListContainer/grid/01");
            commonGoodsList = new List<Transform>();
        commonGoodsList.Add(this.shopItem.GetComponent<Transform>());
            shopItem.SetActive(true);
            // Each Reposition also resets the scroll view, so a full redraw scrolls back to the
            // top.
            commonGoodsGrid.onReposition += commonGoodsListScrollView.ResetPosition;
        }

        private void initClick()
        {
            // Clones the template until there are 20 slots; showRightGoods draws only as many
            // items as there are slots.
            while (commonGoodsList.Count < 20)
            {
                GameObject go = NGUITools.AddChild(commonGoodsGrid.gameObject, shopItem.gameObject);
                Transform item = go.GetComponent<Transform>();
                commonGoodsList.Add(item);
            }

            // Every slot shares one handler, which finds its own position by comparing containers.
            foreach (Transform transform in commonGoodsList)
            {
                Button button = transform.gameObject.GetComponent<Button>();
                button.onClick = commonItemOnClick;
            }

            btn_refresh.onClick = refreshOnClick;
        }

        private void initTextLanguage()
        {
            btn_refresh.label.text = LanguageManager.GetWord("StoreShopView.refresh");
        }

        private void closeOnClick(GameObject go)
        {
            CloseView();
        }

        private void refreshOnClick(GameObject go)
        {
            // A null result or moneyType 0 counts as no refresh left, so the player gets a message
            // instead of a confirm dialog.
            RefreshVo refreshVo = StoreMode.Instance.GetRefreshInfo();

            if (refreshVo == null || refreshVo.moneyType == 0)
            {
                com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("StoreShopView.refreshOver"), com.game.Public.Message.MessageManager.ShowType.NORMAL);
                return;
            }

            // For example, money 50 and num 3 give tip1 + "50" + currency name + tip21 + "3" +
            // tip22.
            string refreshTip = LanguageManager.GetWord("StoreShopView.refreshTip1") + refreshVo.money + VoUtils.GetMoneyType(refreshVo.moneyType) + LanguageManager.GetWord("StoreShopView.refreshTip21") + refreshVo.num + LanguageManager.GetWord("StoreShopView.refreshTip22");

            // Only the OK button has a callback; cancelling just closes the alert.
            com.game.Public.Confirm.ConfirmMgr.Instance.ShowCommonAlert(refreshTip, "STROE_REFRESH", refreshSureOnClick, LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
        }

        private void refreshSureOnClick()
        {
            StoreShopConst.StoreType shopType = StoreMode.Instance.shopType;
            // The refresh targets the shop type that OpenView stored in StoreMode.
            StoreControl.Instance.RefreshStore((byte)shopType);
        }

        private void refreshCancelOnClick(GameObject go)
        {
            System.DateTime time = TimeUtil.GetServerDateTime();
        }

        /// <summary>
        /// The popup must be set up before any slot can be clicked. updateMoneyInfo already calls
        /// showRightGoods, so the slots are drawn twice here. The tower and guild requests come
        /// back through updateSpiritPointHandler and updateGuildContribution.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            StoreShopConst.StoreType shopType = StoreMode.Instance.shopType;
            this.instanticationAlertView();
            updateMoneyInfo();
            this.showRightGoods();
            updateOtherInfo();
            this.setTitle(shopType);
            if (shopType == StoreShopConst.StoreType.SHOPTYPE_WANGXIANTAI)
            {
                ClimbTowerMode.Instance.RequestSpiritSoul();
            }
            else if (shopType == StoreShopConst.StoreType.SHOPTYPE_GUILD)
            {
                GuildMode.Instance.RequestGuildContribution();
            }
        }

        private void setTitle(StoreShopConst.StoreType shopType)
        {
            UIAtlas iconAtlas = AtlasManager.Instance.GetAtlas("common");
            moneyIcon.atlas = iconAtlas;
            moneyIcon.spriteName = StoreShopConst.getMoneyIconByStoreType(shopType);
        }

        /// <summary>
        /// The shop type must be stored before the base open, because HandleAfterOpenView and every
        /// handler read it from StoreMode.
        /// </summary>
        public void OpenView(StoreShopConst.StoreType shopType)
        {
            StoreMode.Instance.shopType = shopType;
            StoreMode.Instance.CheckAndGetStoreItems();
            base.OpenView();    
        }

        /// <summary>
        /// Resets the buy flag and cancels the named timers so they cannot fire on a closed view.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            isClickBuy = false;
            vp_Timer.CancelAll("fadeOutSayContent");
            vp_Timer.CancelAll("hideSayContent");
        }

        /// <summary>
        /// Empties only the slot list before the base cleanup.
        /// </summary>
        public override void Clear()
        {
            if(this.commonGoodsList != null)
            {
                commonGoodsList.Clear();
            }
            base.Clear();
        }

        public override void Destroy()
        {
            base.Destroy();
        }

        public override void Update()
        {
            base.Update();
        }

        /// <summary>
        /// Each subscription here has a matching removal in CancelUpdateHandler; the two lists must
        /// stay in step.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            StoreMode.Instance.dataUpdated += this.updateCommonGoodsHandler;
            RoleMode.Instance.dataUpdated += this.updateRoleMoneyInfoHandler;
            ClimbTowerMode.Instance.dataUpdated += this.updateSpiritPointHandler;
            GuildMode.Instance.dataUpdated += this.updateGuildContribution;
            PVPDuelMode.Instance.dataUpdated += this.updateDragonCard;
            ExperienceMode.Instance.dataUpdated += this.updateLivenessCard;
        }

        public override void CancelUpdateHandler()
        {

            StoreMode.Instance.dataUpdated -= this.updateCommonGoodsHandler;
            RoleMode.Instance.dataUpdated -= this.updateRoleMoneyInfoHandler;
            ClimbTowerMode.Instance.dataUpdated -= this.updateSpiritPointHandler;
            GuildMode.Instance.dataUpdated -= this.updateGuildContribution;
            PVPDuelMode.Instance.dataUpdated -= this.updateDragonCard;
            ExperienceMode.Instance.dataUpdated -= this.updateLivenessCard;
        }

        /// <summary>
        /// Picks the balance that matches the shop type; any other type keeps the previous value.
        /// It ends by redrawing the slots so the price colours follow the new balance.
        /// </summary>
        private void updateMoneyInfo()
        {
            StoreShopConst.StoreType shopType = StoreMode.Instance.shopType;
            if (shopType == StoreShopConst.StoreType.SHOPTYPE_GERNAL)
            {
                this.myMoney = MeVo.instance.gold;
            }
            else if (shopType == StoreShopConst.StoreType.SHOPTYPE_ARENA)
            {
                this.myMoney = MeVo.instance.arenaCoin;
            }
            else if (shopType == StoreShopConst.StoreType.SHOPTYPE_YUANZHENG)
            {
                this.myMoney = MeVo.instance.expedition;
            }
            else if (shopType == StoreShopConst.StoreType.SHOPTYPE_WANGXIANTAI)
            {
                this.myMoney = ClimbTowerMode.Instance.CurSpiritSoul;
            }
            else if (shopType == StoreShopConst.StoreType.SHOPTYPE_GUILD)
            {
                this.myMoney = GuildMode.Instance.contribution;
            }
            else if (shopType == StoreShopConst.StoreType.SHOPTYPE_PVPDUEL)
            {
                this.myMoney = PVPDuelMode.Instance.DragonCard;
            }
            else if (shopType == StoreShopConst.StoreType.SHOPTYPE_LIVENESS)
            {
                this.myMoney = MeVo.instance.livenessCoin;
            }
            this.moneyValueLabel.text = this.myMoney + "";
            this.showRightGoods();
        }

        private void updateRoleMoneyInfoHandler(object sender, int code)
        {
            // Only fortune updates change the displayed balance; all other role codes are ignored.
            if (RoleMode.Instance.UPDATE_FORTUNE == code)
            {
                updateMoneyInfo();
            }
        }

        private void updateSpiritPointHandler(object sender, int code)
        {
            StoreShopConst.StoreType shopType = StoreMode.Instance.shopType;
            // Reacts only while the tower shop is open, so a spirit update cannot overwrite
            // another shop's balance.
            if (ClimbTowerMode.Instance.UPDATE_SPIRIT_SOUL == code && shopType == StoreShopConst.StoreType.SHOPTYPE_WANGXIANTAI)
            {
                updateMoneyInfo();
            }
        }

        private void updateGuildContribution(object sender, int code)
        {
            StoreShopConst.StoreType shopType = StoreMode.Instance.shopType;
            if (GuildMode.Instance.UPDATE_CONTRIBUTION == code && shopType == StoreShopConst.StoreType.SHOPTYPE_GUILD)
            {
                updateMoneyInfo();
            }
        }

        private void updateDragonCard(object sender, int code)
        {
            StoreShopConst.StoreType shopType = StoreMode.Instance.shopType;
            // Reacts only to code 5 while the duel shop is open.
            if (code == 5 && shopType == StoreShopConst.StoreType.SHOPTYPE_PVPDUEL)
            {
                updateMoneyInfo();
            }
        }

        private void updateLivenessCard(object sender, int code)
        {
            StoreShopConst.StoreType shopType = StoreMode.Instance.shopType;
            // Reacts only to code 4 while the liveness shop is open.
            if (code == 4 && shopType == StoreShopConst.StoreType.SHOPTYPE_LIVENESS)
            {
                updateMoneyInfo();
            }
        }

        private void updateOtherInfo()
        {
            this.refreshLabel.text = LanguageManager.GetWord("StoreShopView.nextAutoRefresh") + StoreMode.Instance.GetNexRefreshTimeStr();
        }

        /// <summary>
        /// Every StoreMode event refreshes the next-refresh label. Then UPDATE_GOODS redraws all
        /// slots, while UPDATE_BUYGOODS only marks StoreMode.buyPos as sold out.
        /// </summary>
        private void updateCommonGoodsHandler(object sender, int code)
        {
            this.updateOtherInfo();
            if (code == StoreMode.Instance.UPDATE_GOODS)
            {
                this.showRightGoods();
            }
            else if (code == StoreMode.Instance.UPDATE_BUYGOODS)
            {
                this.updateViewAfterBuy(StoreMode.Instance.buyPos);
            }
			
        }

        /// <summary>
        /// When StoreMode has no list for this shop yet, the slots keep whatever they showed
        /// before.
        /// </summary>
        private void showRightGoods()
        {
            StoreMode mode = StoreMode.Instance;
            List<PShopItem> itemsList = mode.GetStoreItems(mode.shopType);
            if (itemsList == null)
            {
                return;
            }

            int gridNum = mode.GetGridNum();

            // Slots past the item count are hidden; for example, 12 items leave slots 12 to 19
            // hidden.
            for (int i=0; i<commonGoodsList.Count; i++)
            {
                Transform item = commonGoodsList[i];
                item.gameObject.SetActive(true);
                if (i < itemsList.Count)
                {
                    updateCommonGoods(item, itemsList[i]);
                }
                else
                {
                    item.gameObject.SetActive(false);
                }
            }

            // Reposition runs unless a buy just happened, which keeps the scroll position after a
            // purchase.
            if (this.isClickBuy == false) commonGoodsGrid.Reposition();
            isClickBuy = false;
        }

        private void updateCommonGoods(Transform item, PShopItem shopInfo)
        {
            string name = string.Empty;

            ItemContainer container = item.FindChild("item").gameObject.AddMissingComponent<ItemContainer>().initContainer();
            container.setGoods(shopInfo.goodsId, 0u, true);
            container.updateGoodsSprite();

            UISprite gSptite = container.gameObject.FindInChild<UISprite>(ItemContainer.IC_ICON);
            // A count of 0 greys the icon and shows the sellout sprite.
            NGUITools.SetSpriteGray(gSptite, shopInfo.count == 0 ? true : false);

            NGUITools.SetActive(item.gameObject.FindInChild<UISprite>("sellout"), shopInfo.count == 0);
            UILabel uiLabel = item.gameObject.FindInChild<UILabel>("allNum");
            // Shows count/countLimit, for example 3/5, and only for type 2 items that still have
            // count left.
            uiLabel.text = LanguageManager.GetWord("StoreShopView_200") + "[03cc04]" + shopInfo.count + "/" + shopInfo.countLimit;
            NGUITools.SetActive(uiLabel, shopInfo.type == 2 && shopInfo.count > 0);

            Color color;
            GoodsConst.GetNameColor(shopInfo.goodsId, out name, out color);
            UILabel nameLabel = item.FindChild("mz").GetComponent<UILabel>();
            // The name is followed by × and num, for example Potion×10, in the colour from
            // GoodsConst.
            nameLabel.text = name + "×" + shopInfo.num;
			nameLabel.color = color;

			UILabel priceLabel = item.FindChild("price").GetComponent<UILabel>();
			priceLabel.text = string.Empty + shopInfo.price;
			// Compared with the balance from the last updateMoneyInfo, so a slot can still show
			// green if another mode's update was missed.
			priceLabel.color = myMoney >= shopInfo.price ? ColorConst.FONT_GREEN : ColorConst.FONT_RED;
            
            setGoodsCostIcon(item,shopInfo);

        }
        
        private void setGoodsCostIcon(Transform item ,PShopItem shopInfo)
        {
            UIAtlas atlas = AtlasManager.Instance.GetAtlas("common");
            UISprite priceSprite = item.FindChild("jb").GetComponent<UISprite>();
            item.FindChild("jb").GetComponent<UISprite>().atlas = atlas;
            priceSprite.spriteName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)shopInfo.priceType);
        }

        /// <summary>
        /// Because all slots share this handler, the slot is found by matching its ItemContainer
        /// reference; 100 marks that no slot matched.
        /// </summary>
        private void commonItemOnClick(GameObject go)
        {
            byte pos = 100;

            ItemContainer container = go.transform.FindChild("item").gameObject.GetComponent<ItemContainer>();
            for (byte i = 0; i < this.commonGoodsList.Count; i++)
            {
                if (this.commonGoodsList[i].FindChild("item").gameObject.GetComponent<ItemContainer>() == container)
                {
                    // Positions are 1-based, and a byte is enough for the 20 slots.
                    pos = (byte)(i + 1);
                    break;
                }
            }

            StoreMode mode = StoreMode.Instance;
            List<PShopItem> list = mode.GetStoreItems(mode.shopType);
            if (pos == 100 || list == null)
            {
                return;
            }

            // pos - 1 turns the position back into an index into the same list that showRightGoods
            // drew.
            PShopItem selectItem = list[pos - 1];

            // A sold-out slot opens no popup.
            if (selectItem.count == 0)
            {
                return;
            }

            this.clickOpenTips(container.GoodsId, pos, selectItem);
        }

        /// <summary>
        /// GoodsConst.IsEquip decides which config table is read; the other row stays null, and
        /// that null is how the popup picks its branch.
        /// </summary>
        private void clickOpenTips(uint GoodsId, byte pos, PShopItem shopItem)
        {
            SysEquipVo equipVo = null;
            SysItemVo itemVo = null;
            if (GoodsConst.IsEquip(GoodsId))
            {
                equipVo = BaseDataMgr.instance.GetDataById<SysEquipVo>(GoodsId);
            }
            else
            {
                itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(GoodsId);
            }
            StoreShopAlertView.Instance.setCurrentGoods(pos, shopItem, itemVo, equipVo, myMoney);
        }

        private void instanticationAlertView()
        {
            if (!isInstantiationAlertView)
            {
                StoreShopAlertView.Instance.Init(NGUITools.FindChild(gameObject, "alertView"));
            }
            isInstantiationAlertView = true;
        }

		/// <summary>
		/// Cancels any pending hide, schedules hideSayContent in 2 seconds, and fades the bubble
		/// from 1 to 0 over the same 2 seconds, so the bubble disappears as the fade ends.
		/// </summary>
		private void fadeOutSayContent()
        {
            vp_Timer.CancelAll("hideSayContent");
            vp_Timer.In(2f, hideSayContent, 1, 1f);
			changeContentAlpha(2f, 1f, 0f);
        }

        //改变背景透明度
        private void changeContentAlpha(float time, float fromAlpha, float toAlpha)
        {
            // Any existing TweenAlpha is removed and a new one is added, so each fade starts from
            // fromAlpha instead of continuing an old tween.
            TweenAlpha ta = this.npcSayLabel.GetComponent<TweenAlpha>();
            if ((UnityEngine.Object)null != ta)
            {
                UnityEngine.GameObject.Destroy(ta);
            }
            ta = this.npcSayLabel.gameObject.AddComponent<TweenAlpha>();
            ta.from = fromAlpha;
            ta.to = toAlpha;
            ta.style = UITweener.Style.Once;
            ta.method = (UITweener.Method)25;
            ta.duration = time;
        }

	    private void hideSayContent()
        {
			NGUITools.SetActive(npcSayLabel, false);
	    }

        /// <summary>
        /// pos is 1-based. Only the sellout marker changes here; the stock text and icon grey-out
        /// wait for the next full redraw.
        /// </summary>
        private void updateViewAfterBuy(byte pos)
        {
            NGUITools.SetActive(this.commonGoodsList[pos - 1].gameObject.FindInChild<UISprite>("sellout"), true);
        }

    }//end class
}

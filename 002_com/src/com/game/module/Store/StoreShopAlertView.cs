/*
 * Shows a confirmation popup for one shop slot and turns the player's confirmation into a buy
 * request. Init must run once with the popup's root object before setCurrentGoods is called,
 * because it caches the child widgets and wires the two buttons. setCurrentGoods stores the slot
 * position, the server item, the config row and the caller's balance, shows the popup on the TopUI
 * layer, and fills in the name, description, price, owned count and currency icon. Confirming
 * closes the popup, sends a purchase for the shop type held in StoreMode, and sets StoreShopView's
 * isClickBuy flag so that the next list redraw keeps the grid where it is.
 */
using UnityEngine;
using com.game.consts;
using com.game.data;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using PCustomDataType;
using com.game.manager;
using com.game.module.test;

namespace com.game.module.Store
{
    public class StoreShopAlertView : Singleton<StoreShopAlertView>
    {
	    private GameObject alertViewGameObject;

	    private GameObject item;

	    private Button btn_close;

	    private Button btn_comfirm;

	    private Transform currencryPriceIcon;

        private UILabel nameLabel;

	    private UILabel countLabel;

	    private UILabel descriptionLabel;

	    private UILabel priceValueLabel;

	    private UILabel priceLabel;

	    private SysItemVo currentItemVo;

        private SysEquipVo currentEquipVo;

        /// <summary>
        /// True when setCurrentGoods received an equipment row; it decides whether currentEquipVo
        /// or currentItemVo is read.
        /// </summary>
        private bool isEquip;

        private PShopItem shopItemVo;

	    /// <summary>
	    /// Balance in the shop's currency, taken from the caller when the popup opened; it is not
	    /// updated while the popup stays open.
	    /// </summary>
	    private long myMoney;

        /// <summary>
        /// Set to true when goods are shown and to false by closeView.
        /// </summary>
        private bool isOpen = false;

	    /// <summary>
	    /// 1-based slot index from StoreShopView, sent unchanged with the buy request.
	    /// </summary>
	    private byte pos;

        /// <summary>
        /// The popup root starts hidden, and its widgets must be cached before setCurrentGoods can
        /// fill them.
        /// </summary>
        public void Init(GameObject obj)
        {
            alertViewGameObject = obj;
            alertViewGameObject.SetActive(false);
            initView();
            initClick();
            initLanguage();
        }

        private void initView()
        {
            btn_close = NGUITools.FindInChild<Button>(alertViewGameObject, "btn_close");
            btn_comfirm = NGUITools.FindInChild<Button>(alertViewGameObject, "btn_buy");

            item = NGUITools.FindChild(alertViewGameObject, "topleft");
            // Makes sure the icon slot has an ItemContainer so that ItemManager.InitItem can fill
            // it later.
            item.AddMissingComponent<ItemContainer>().initContainer();

            currencryPriceIcon = NGUITools.FindInChild<Transform>(alertViewGameObject, "jb");

            nameLabel = NGUITools.FindInChild<UILabel>(alertViewGameObject, "name");
            countLabel = NGUITools.FindInChild<UILabel>(alertViewGameObject, "count");
            descriptionLabel = NGUITools.FindInChild<UILabel>(alertViewGameObject, "des");

            priceLabel = NGUITools.FindInChild<UILabel>(alertViewGameObject, "priceLabel");
            priceValueLabel = NGUITools.FindInChild<UILabel>(alertViewGameObject, "price");
		    
        }

        private void initClick()
        {
            btn_close.onClick = this.closeOnClick;

            btn_comfirm.onClick = this.comfirmOnClick;
        }

        private void initLanguage()
        {
            btn_comfirm.label.text = LanguageManager.GetWord("StoreShopAlertView.confirmBuy");
        }
        
        private void closeOnClick(GameObject go)
        {
            closeView();
        }

        private void comfirmOnClick(GameObject go)
        {
            // Only priceType 2 goes through the GoodsConst gold check; when that check fails, the
            // popup stays open and nothing is sent.
            if(shopItemVo.priceType == 2 && !GoodsConst.isGoldEnough((int)shopItemVo.price, null))
            {
                return;
            }
            closeView();
            // The shop type, the slot position and the goods id together identify the purchase;
            // the shop type is narrowed to a byte for the request.
            StoreShopConst.StoreType shopType = StoreMode.Instance.shopType;
            StoreControl.Instance.BuyGoods((byte)shopType, this.pos, this.shopItemVo.goodsId);
            // Tells StoreShopView.showRightGoods to skip Reposition once, so the list does not
            // jump after this purchase.
            StoreShopView.Instance.isClickBuy = true;
        }

        private void closeView()
        {
            this.isOpen = false;
            alertViewGameObject.SetActive(false);
        }

        private void setCurrentGoodsInfo()
        {
            UIAtlas atlas = null;
            string suitName = string.Empty;

            // Only one of the two config rows is read, and isEquip picks which, so the other one
            // may be null.
            if(isEquip)
            {
                ItemManager.Instance.InitItem(this.item, (uint)this.currentEquipVo.id, ItemType.Equip);
                this.nameLabel.text = this.currentEquipVo.name;
                this.nameLabel.color = GoodsConst.ConvertColor(this.currentEquipVo.color);
                this.descriptionLabel.text = this.currentEquipVo.desc;
            }
            else
            {
                ItemManager.Instance.InitItem(this.item, (uint)this.currentItemVo.id, ItemType.BaseGoods);
                this.nameLabel.text = this.currentItemVo.name;
                this.nameLabel.color = GoodsConst.ConvertColor(this.currentItemVo.color);
                this.descriptionLabel.text = this.currentItemVo.desc;
            }
            
		    this.priceValueLabel.text = string.Empty + shopItemVo.price;
            // Green when the balance covers the price, red otherwise; for example, a balance of
            // 150 against a price of 200 shows red.
            this.priceValueLabel.color = this.myMoney >= shopItemVo.price ? ColorConst.FONT_GREEN : ColorConst.FONT_RED;

            // The [03cc04]...[-] markup colours only the quantity, giving buy word, coloured
            // count, piece word and a colon.
            this.priceLabel.text = LanguageManager.GetWord("StoreShopAlertView.buy") + string.Format("[03cc04]{0}[-]", shopItemVo.num) + LanguageManager.GetWord("StoreShopAlertView.piece") + ": ";

            // The owned count uses the same id that was used for the icon.
            uint goodsId = isEquip ? (uint)currentEquipVo.id : (uint)currentItemVo.id;
            int goodsCountInBag = GoodsMode.Instance.getGoodsCountInBag(goodsId);
            this.countLabel.text = LanguageManager.GetWord("StoreShopAlertView.own") + goodsCountInBag + LanguageManager.GetWord("StoreShopAlertView.piece");
        }

        /// <summary>
        /// The icon comes from the common atlas and is chosen by the item's priceType, not by the
        /// shop type.
        /// </summary>
        private void setCurretnCostIcon()
        {
            UIAtlas atlas = AtlasManager.Instance.GetAtlas("common");
            UISprite priceSprite = this.currencryPriceIcon.GetComponent<UISprite>();
            priceSprite.atlas = atlas;
            priceSprite.spriteName = StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)shopItemVo.priceType);
        }

        public void setCurrentGoods(byte pos,PShopItem shopVo, SysItemVo itemVo, SysEquipVo equipVo, long ownMoney)
        {
            // The caller passes null for whichever row does not apply, and that null decides the
            // branch in setCurrentGoodsInfo.
            this.isEquip = equipVo != null ? true : false;
            this.pos = pos;
            this.currentItemVo = itemVo;
            this.currentEquipVo = equipVo;
            this.shopItemVo = shopVo;
	        this.myMoney = ownMoney;
            this.isOpen = true;

            this.alertViewGameObject.SetActive(true);
            NGUITools.SetLayer(alertViewGameObject, LayerMask.NameToLayer("TopUI"));
            this.setCurrentGoodsInfo();
            setCurretnCostIcon();
        }

        /// <summary>
        /// Hides the popup directly; unlike closeView, it leaves isOpen unchanged.
        /// </summary>
        public void closeAlertAndInputView()
        {
            this.alertViewGameObject.SetActive(false);
        }
    }
}

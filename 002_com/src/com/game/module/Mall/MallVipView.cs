/*
 * Shows a shop screen of limited goods for mall type 3: a row of sub-type tabs on the left and a
 * grid of goods cards. Opening the view requests limit data from MallMode. The MallMode data
 * events then rebuild the tabs and the grid. Each card's text, price, icon and effect are set at
 * once. Its reward slots are filled later in Update, a few cards per frame. The items list,
 * initItem and iIndex carry that pending work between the rebuild and the per-frame fill.
 */
using UnityEngine;
using Com.Game.Module.Manager;
using Com.Game.Module.Waiting;
using System.Collections.Generic;
using com.game.module.test;
using com.game.vo;
using com.game.manager;
using com.game.Public.Message;

namespace com.game.module.Mall
{
	class MallVipView : BaseView<MallVipView>
    {
		public UIScrollView scrollView;
		public UIGrid grid;
		public GameObject baseGridItem;
		
		/// <summary>
		/// Cards queued by initGridItem whose reward slots Update has not filled yet; it is cleared
		/// when a rebuild starts and when the fill finishes.
		/// </summary>
		private List<MallVipItem> items;

        private GameObject leftParentObj;
        private GameObject leftItem;

        public GameObject NoneObj;
        public GameObject TabObj;
        
		public override ViewLayer layerType
		{
			get { return ViewLayer.NoneLayer; }
		}

		private struct MallVipItem
		{
			public GameObject item;
			public PCustomDataType.PLimitGoods plGoods;
		}

		protected override void Init()
		{
            // leftParentObj and leftItem are handed to MallMode.MakeLeftItems, which builds the
            // tab buttons from the ckb0 template.
            leftParentObj = NGUITools.FindChild(gameObject, "tab/scrollview/Grid");
            leftItem = NGUITools.FindChild(gameObject, "tab/scrollview/Grid/ckb0");

            NoneObj = NGUITools.FindChild(gameObject, "none");
            TabObj = NGUITools.FindChild(gameObject, "tab");           

			scrollView = NGUITools.FindInChild<UIScrollView>(gameObject, "scrollView");
			grid = NGUITools.FindInChild<UIGrid>(gameObject, "scrollView/grid");
			baseGridItem = NGUITools.FindChild(gameObject, "scrollView/1");
			// The template card gets its four ItemContainer slots here, so every clone made from
			// it already has them.
			for (int i = 0; i < 4;i++)
			{
				NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(baseGridItem, "items/" + i)).initContainer();
			}
			// The template stays hidden and is only copied when the grid needs more children than
			// it has.
			baseGridItem.SetActive(false);
            // After each Reposition the scroll view is reset, so a rebuilt list starts at its top.
            grid.onReposition = new UIGrid.OnReposition(scrollView.ResetPosition);
			items = new List<MallVipItem>();
		}

        protected override void HandleAfterOpenView()
        {
            // The waiting view is closed again inside updateView, which runs right away on
            // whatever data is cached. A later UPDATE_LIMIT_INFO event runs updateView again with
            // fresh data.
            Singleton<WaitingView>.Instance.OpenView();
            Singleton<MallMode>.Instance.ApplyLimitInfo(3, false);
            updateView();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<MallMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MallMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Limit info rebuilds both the tabs and the goods. Buy info only rebuilds the goods,
            // so that bought-out cards are hidden.
            if (code == Singleton<MallMode>.Instance.UPDATE_LIMIT_INFO)
            {
                this.gameObject.SetActive(true);
                updateView();
            }            
            else if (code == Singleton<MallMode>.Instance.UPDATE_BUY_INFO)
                updateViewToBuyShop();
        }

        //界面刷新
        public void updateView()
        {            
            Singleton<MallMode>.Instance.IsOpenVIP = true;            
            Singleton<WaitingView>.Instance.CloseView();

            // With no entry for type 3 yet, nothing is drawn, and the tabs and grid keep their
            // previous state.
            if (!Singleton<MallMode>.Instance.limit.ContainsKey(3))
                return;

            UpdateLeftItem();
            TabObj.SetActive(Singleton<MallMode>.Instance.limit[3].Count == 0 ? false : true);            
            updateViewToBuyShop();
        }

        public void updateViewToBuyShop()
        {
            // Raises the VIP red-point event through MallMode before the list is redrawn.
            Singleton<MallMode>.Instance.DataUpdate(Singleton<MallMode>.Instance.UPDATE_VIP_RED_POINT_UPDATE);
            List<PCustomDataType.PLimitGoods> limitGoods = Singleton<MallMode>.Instance.getListPlimitgoods(3, Singleton<MallMode>.Instance.DefaultSubType(3));
            updateViewBySubType(limitGoods);
        }

	    //根据typecode 获取商品信息
		public void updateViewBySubType(List<PCustomDataType.PLimitGoods> goods)
		{
            // Resetting these restarts the staged slot fill in Update for the new list.
            initItem = false;
            iIndex = 0;
			items.Clear();
			int count = goods.Count;	
			if (count > 0)
				NoneObj.SetActive(false);
			else
			{
				NoneObj.SetActive(true);
				// With no goods, only the "none" object is shown and every grid card is hidden.
				for (int i = 0; i < grid.transform.childCount; i++)
				{
					grid.transform.GetChild(i).gameObject.SetActive(false);
				}
				return;
			}


			// The loop runs to the larger of the child count and the goods count. With 5 children
			// and 3 goods, cards 0 to 2 are filled and 3 and 4 are hidden. With 2 children and 4
			// goods, two clones of the template are added.
			for (int i = 0; i < grid.transform.childCount || i < count; i++)
			{
				GameObject item = null;
				if (i < grid.transform.childCount)
				{
					item = grid.transform.GetChild(i).gameObject;
				}
				else
				{
					item = Instantiate(baseGridItem) as GameObject;
					item.transform.parent = grid.transform;
					item.transform.localPosition = Vector3.zero;
					item.transform.localScale = Vector3.one;
				}
				if (i < count)
				{					
					initGridItem(item, goods[i]);
				}
				else
				{
					item.SetActive(false);
				}
			}			
			grid.Reposition();
		}

		private void initGridItem(GameObject item, PCustomDataType.PLimitGoods plGoods)
		{
			// Queued before the visibility check, so hidden cards still go through the slot fill
			// in Update.
			items.Add(new MallVipItem(){item = item, plGoods = plGoods});

			bool vipOk  = MeVo.instance.vip >= plGoods.vipLimit;
			bool bSe = false;
			// bSe marks a card as bought out: not sale type 1, no count left, VIP level met and a
			// nonzero sum. Such a card is hidden.
			if (plGoods.saleType != 1 && plGoods.count == 0 && vipOk && plGoods.sum != 0)
			{
				bSe = true;
			}
			item.SetActive(!bSe);
			if(!item.activeSelf)
				return;
			item.name = plGoods.order + ":" + plGoods.id;
			NGUITools.FindChild(item, "sq").SetActive(bSe);
			//图标			
			UISprite iconSp = NGUITools.FindInChild<UISprite>(item, "icon");
			iconSp.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
            iconSp.spriteName = "600007";
			iconSp.MakePixelPerfect();

            iconSp.transform.localScale = new Vector3(0.9f, 0.9f);


			// 特效
			GameObject effect = NGUITools.FindChild(iconSp.gameObject, "effect");
			if (effect != null)
			{
				// Destroy takes effect only at the end of the frame. The rename stops the lookup
				// inside the load callback from finding this dying object.
				effect.name = "_effect";
				GameObject.Destroy(effect);
				effect = null;
			}

			if (plGoods.effect > 0 && !bSe)
			{
				string effectUrl = com.game.utils.UrlUtils.GetUIEffectUrl(plGoods.effect.ToString());

				com.game.manager.AssetManager.Instance.LoadAsset<GameObject>(effectUrl, (obj1) => 
				{
					// The asset loads asynchronously, so the callback does nothing if the view
					// closed before it arrived.
					if (!IsOpened) {
						return;
					}
					// Another load for the same reused card may have attached an effect first, so
					// any existing one is removed before adding a new one.
					effect = NGUITools.FindChild(iconSp.gameObject, "effect");
					if (effect != null)
					{
						effect.name = "_effect";
						GameObject.Destroy(effect);
						effect = null;
					}
					if (obj1 != null)
					{						
						GameObject go = Instantiate(obj1) as GameObject;
						com.game.module.effect.CommonEffectControler.DoGameObject(go,effectUrl);
						go.SetActive(false);
						go.name = "effect";				
						// The prefab's own local scale is saved before parenting and applied again
						// after, so the icon's scale does not change the effect's size.
						Vector3 scel = go.transform.localScale;
						go.transform.parent = iconSp.transform;
						go.transform.localPosition = Vector3.zero;

						go.transform.localScale = scel;
						go.transform.localEulerAngles =Vector3.zero;
						go.SetActive(true);
					}
				}, null, true, true);
			}
			else
			{
				effect = NGUITools.FindChild(iconSp.gameObject, "effect");
				if (effect != null)
				{					
					GameObject.Destroy(effect);
					effect = null;
				}
			}
						
			//标题
			UILabel nameL = NGUITools.FindInChild<UILabel>(item, "name");
			//旧钻
			UILabel oldPriceL = NGUITools.FindInChild<UILabel>(item, "price/old_price");
			//标题
			UILabel oldPriceTitleL = NGUITools.FindInChild<UILabel>(item, "price/old_price/title");
			//价格
			UILabel curPriceL = NGUITools.FindInChild<UILabel>(item, "price/cur_price");
			//线
			UISprite lineS = NGUITools.FindInChild<UISprite>(item, "price/line");
			//描述
			UILabel descL = NGUITools.FindInChild<UILabel>(item, "desc");

			UISprite oldPriceSp = NGUITools.FindInChild<UISprite>(item, "price/old_price/icon");
			UISprite CurPriceSp = NGUITools.FindInChild<UISprite>(item, "price/cur_price/icon");
			    
		
			nameL.text = plGoods.name;
            CurPriceSp.spriteName = oldPriceSp.spriteName = com.game.consts.StoreShopConst.getMoneyIconByMoneyType((com.game.consts.StoreShopConst.MoneyType)plGoods.moneyType);
			// With no value, only price is shown, as the sole price, without the strike line.
			// Otherwise value is shown as the struck-out old price and price as the current one.
			if (plGoods.value == 0)
			{
				NGUITools.SetActive(curPriceL, false);
				oldPriceTitleL.text =  LanguageManager.GetWord("MallVipView_100");				
				oldPriceL.text = plGoods.price.ToString();	
				NGUITools.SetActive(lineS, false);
			}
			else
			{
				NGUITools.SetActive(curPriceL, true);
				oldPriceTitleL.text =  LanguageManager.GetWord("MallVipView_200");	//划线价格				
				oldPriceL.text = plGoods.value.ToString();
				curPriceL.text = plGoods.price.ToString();
				NGUITools.SetActive(lineS, true);
			}
			
			descL.text = plGoods.describe;

			Button btn = NGUITools.FindInChild<Button>(item, "btn_buy");
			btn.isEnabled = !bSe;
			btn.onClick = (obj) => 
			{
                // The VIP level is checked again at click time, because it may have changed since
                // the card was drawn.
                if (MeVo.instance.vip < plGoods.vipLimit)
                {
                    MessageManager.ShowError(LanguageManager.GetWord("MallVipView_300"));
                    return;
                }
				Singleton<MallMode>.Instance.ApplyBuyGoods(3,(uint)plGoods.id, 1);
			};

		}
        
        private bool initItem = false;
		private int iIndex = 0;
		/// <summary>
		/// Each frame fills the reward slots of up to three queued cards. With 7 cards, three
		/// frames fill 3, 3 and 1. The next frame then sets initItem and clears the queue.
		/// </summary>
		public override void Update()
		{
			if (!initItem)
			{
				if (iIndex < items.Count)
				{
					int count = 0;
					while (count < 3 && iIndex < items.Count)
					{
						GameObject item = items[iIndex].item;
						PCustomDataType.PLimitGoods plGoods = items[iIndex].plGoods;
						// Slots past the goods' item count, up to four, are hidden, so a reused
						// card shows no rewards left over from earlier goods.
						for (int i = 0; i < plGoods.items.Count || i < 4; i++)
						{
							ItemContainer container = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(item, "items/" + i)).initContainer();
							if (i >= plGoods.items.Count)
							{
								container.SetActive(false);
							}
							else
							{
								container.SetActive(true);
								PCustomDataType.PKeyValue keyVal = plGoods.items[i];
								container.setGoods(keyVal.key, 0, false);
								container.setItemCount(keyVal.val, true, false);
                                container.updateGoodsSprite();
							}
						}
						++count;
						iIndex++;
					}
				}
				else
				{
					initItem = true;
					iIndex = 0;
					items.Clear();
				}
			}
		}

        //*******左侧按钮
        public void UpdateLeftItem()
        {
            List<PCustomDataType.PSubTypeInfo> lsubTypeinfo = Singleton<MallMode>.Instance.GetListSubTypeInfo(3);

            // A null list means no tabs to build, and the existing tabs stay as they are.
            if (lsubTypeinfo == null)
				return;

            // The sub-types are sorted with MallMode's comparer before the tabs are built, so the
            // tab order follows that comparer.
            lsubTypeinfo.Sort(Singleton<MallMode>.Instance.CompareListsubTypeFunc);
            Singleton<MallMode>.Instance.MakeLeftItems(leftParentObj, 3, lsubTypeinfo.Count, leftItem, lsubTypeinfo);
        }

	}


}

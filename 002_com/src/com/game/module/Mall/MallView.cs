/*
 * Shows the goods list for the mall's item or limit tab inside MallShopView. OpenViewForShop
 * records the tab. On first open the panel hides behind WaitingView while MallMode is asked, with
 * forcing, for that tab's data; later calls ask again without forcing and redraw at once. MallMode
 * events then drive redraws: UPDATE_LIMIT_INFO reveals the panel and rebuilds the left tabs and
 * the grid, and UPDATE_BUY_INFO rebuilds only the grid. Grid rows are reused children of the grid,
 * with extra ones cloned from a hidden template, and initGridItem fills each row. Each filled row
 * gets a click check that leads to MallPuyView, and timed rows get a countdown closure that Update
 * runs once a second.
 */
using UnityEngine;
using Com.Game.Module.Waiting;
using System.Collections.Generic;
using com.game.consts;
using PCustomDataType;
using com.game.Public.Message;
using com.game.module.Guide.GuideLogic;
using com.game.module.test;
using com.game.utils;
using com.game.vo;
using System;
using com.game.manager;
using com.game.module.Guide;

namespace com.game.module.Mall
{
	internal class MallView : BaseView<MallView>
	{
		/// <summary>
		/// Signature of the per-row countdown closures kept in updateTime.
		/// </summary>
		private delegate void UpdateTime ();

		public UIScrollView scrollView;
		public UIGrid grid;
		public GameObject baseGridItem;
		public GameObject NoneObj ;//物品为空
		public GameObject TabObj;
		
		public MallPuyView buyView;
		
		private GameObject leftParentObj;
		private GameObject leftItem;

		private MallShopView.OpenType openType = MallShopView.OpenType.Item;
		/// <summary>
		/// Multicast delegate: each timed row adds one closure. It is cleared before every redraw
		/// so closures from an old list stop writing into reused row labels.
		/// </summary>
		private UpdateTime updateTime;
		
		/// <summary>
		/// True only for the first request after opening; UpdateData resets it after each request.
		/// </summary>
		private bool forceApply = false;

		private Dictionary<uint, PLimitGoods> goods;

		/// <summary>
		/// Time.time at which Update next runs the countdowns.
		/// </summary>
		private float nextTime;

		public override ViewLayer layerType {
			get {
				return ViewLayer.NoneLayer;
			}
		}

		/// <summary>
		/// Counts calls of updateViewBySubType. While it is 0 no guide button is chosen and the
		/// guide flag is not set, so the shop-buy guide can only start from the second fill on.
		/// </summary>
		private int guideNum = 0;

		/// <summary>
		/// The template row is hidden so it never shows as a goods entry itself. Clones made from
		/// it start inactive until initGridItem activates them.
		/// </summary>
		protected override void Init ()
		{
			scrollView = NGUITools.FindInChild<UIScrollView> (gameObject, "scrollView");
			grid = NGUITools.FindInChild<UIGrid> (gameObject, "scrollView/grid");
			baseGridItem = NGUITools.FindChild (gameObject, "scrollView/1");
			baseGridItem.SetActive (false);
			// Each grid reposition also resets the scroll view back to its start.
			grid.onReposition = new UIGrid.OnReposition (scrollView.ResetPosition);

			buyView = new MallPuyView (NGUITools.FindChild (gameObject, "buyMall"));
			
			leftParentObj = NGUITools.FindChild (gameObject, "tab/scrollview/Grid");
			
			leftItem = NGUITools.FindChild (gameObject, "tab/scrollview/Grid/ckb0");
			
			NoneObj = NGUITools.FindChild (gameObject, "none");
			TabObj = NGUITools.FindChild (gameObject, "tab");
		}
		/*
			打开界面
		*/
		public void OpenViewForShop (MallShopView.OpenType openType )
		{
			//根据openType初始化相关数据
			this.openType = openType;
			// A first open goes through HandleAfterOpenView, which makes the forced request; an
			// already open panel just re-requests and redraws.
			if (!IsOpened) {
				//请求相关数据
				OpenView();
			} else {	
				UpdateData ();
			}
		}
		
		/// <summary>
		/// Asks MallMode for the tab's data, then redraws at once from what MallMode already holds.
		/// If it holds nothing for this tab, updateView returns early, and the draw comes when
		/// UPDATE_LIMIT_INFO arrives.
		/// </summary>
		private void UpdateData ()
		{
			module.Mall.MallMode.Instance.ApplyLimitInfo ((byte)openType,forceApply);
			forceApply = false;
			updateView ();
		}
		
		
		/// <summary>
		/// The panel stays hidden behind WaitingView until DataUpdated receives UPDATE_LIMIT_INFO.
		/// An unset openType falls back to Item.
		/// </summary>
		protected override void HandleAfterOpenView ()
		{
			forceApply = true;
			
			if (openType == default(MallShopView.OpenType)) {
				openType = MallShopView.OpenType.Item;
			}
			gameObject.SetActive (false);
			Singleton<WaitingView>.Instance.OpenView ();
			UpdateData ();

		}
		
		public override void RegisterUpdateHandler ()
		{
			module.Mall.MallMode.Instance.dataUpdated += DataUpdated;
		}
		
		public override void CancelUpdateHandler ()
		{
			module.Mall.MallMode.Instance.dataUpdated -= DataUpdated;
		}

		protected override void HandleBeforeCloseView ()
		{
		}

		#region 跟新

		/** 
		* 刷新数据
		*/
		public override void DataUpdated (object sender, int code)
		{
			// Only this code closes WaitingView and shows the panel hidden by HandleAfterOpenView.
			if (code == module.Mall.MallMode.Instance.UPDATE_LIMIT_INFO) {
					gameObject.SetActive (true);
					Singleton<WaitingView>.Instance.CloseView ();
					updateView ();
				}else if(code == module.Mall.MallMode.Instance.UPDATE_BUY_INFO)
				{
					UpdateViewByBuy();
				}
		}

		/// <summary>
		/// Returns without touching the grid when MallMode has no entry for this tab. Otherwise the
		/// left tab bar shows only if that entry is non-empty.
		/// </summary>
		public void updateView ()
		{ 
			guideButton = null;
			updateTime =  null;
				if (!module.Mall.MallMode.Instance.limit.ContainsKey ((byte)this.openType)) {
					return;
				}

				UpdateLeftItem();
			
			//根据子类显示物品信息
			TabObj.SetActive(module.Mall.MallMode.Instance.limit[(byte)this.openType].Count == 0?false :true);
			UpdateViewByBuy();
		}
		/// <summary>
		/// Runs the shop window's open callback before redrawing, then shows the list for
		/// MallMode's default subtype of this tab.
		/// </summary>
		public void UpdateViewByBuy()
		{
			//界面刷新后回调
			if(Singleton<MallShopView>.Instance.openShopViewcallback != null)
			{
				Singleton<MallShopView>.Instance.openShopViewcallback();
			}
			List<PLimitGoods> goods = Singleton<MallMode>.Instance.getListPlimitgoods((byte)this.openType,Singleton<MallMode>.Instance.DefaultSubType((byte)this.openType));
			updateViewBySubType (goods);
		}
		
		/*
		 * 根据子类型
		 */
		public void updateViewBySubType (List<PLimitGoods> goods)
		{	
			guideButton = null;
			updateTime  = null ;
			// An empty list hides every existing row and shows NoneObj instead.
			int len = goods.Count ;
			if(len>0){
				NoneObj.SetActive(false);
			}else{
				NoneObj.SetActive(true);
				for(int  i =0 ;i < grid.transform.childCount;i++){
					grid.transform.GetChild(i).gameObject.SetActive(false);
				}
				return ;
			}
			// Runs up to the larger of row count and list length. Example: with 5 rows and 3
			// goods, rows 0–2 are filled and rows 3–4 hidden; with 2 rows and 4 goods, two clones
			// are added.
			for (int i = 0; i < grid.transform.childCount || i < len; ++i) {
				GameObject item = null;
				if (i < grid.transform.childCount) {
					item = grid.transform.GetChild (i).gameObject;
				} else {
					item = GameObject.Instantiate (baseGridItem) as GameObject;
					item.transform.parent = grid.transform;
					item.transform.localPosition = Vector3.zero;
					item.transform.localScale = Vector3.one;
				}
				
				if(i < len)
				{
					initGridItem (item, goods[i]);
					//引导
					if(goods[i].id == 60 && guideNum != 0)//VIP0阿尔杜斯加速包号为60
					{
						guideButton = item.GetComponent<Button>();
					}
				}
				else
				{
					item.SetActive(false);
				}
			}
			// Reposition also triggers the scroll reset hooked in Init.
			grid.Reposition ();
			
			// The guide starts only when the targeted goods row exists in this fill and the guide
			// has not already been flagged.
			if(guideButton != null && !GuideManager.Instance.GetGuideFlag(GuideType.GuideShopBuy))
			{
				GuideManager.Instance.CurrentGuideType = GuideType.GuideShopBuy;
				GuideBase guide = GuideManager.Instance.GetGuideLogic(GuideType.GuideShopBuy);
				guide.BeginGuide();
			}
			// From the second fill on, the flag is set even when no guide row was found, so the
			// guide can begin at most in that one fill.
			if(!GuideManager.Instance.GetGuideFlag(GuideType.GuideShopBuy) && guideNum != 0)
			{
				GuideManager.Instance.SetGuideFlag(GuideType.GuideShopBuy, true);
			}
			guideNum++;
		}

		/// <summary>
		/// Runs every countdown closure at most once per second of Time.time.
		/// </summary>
		public override void Update ()
		{
			if (Time.time > nextTime) {
				if (updateTime != null) {
					updateTime ();
				}
				nextTime = Time.time + 1;
			}	
		}

		#endregion
		private void initGridItem (GameObject item, PLimitGoods plGoods)
		{
			item.SetActive (true);
			item.name = plGoods.order + ":" + plGoods.id;
			// Whether the player's VIP level reaches the goods' requirement; it decides the
			// sold-out mark, the text and the click check.
			bool levelMeet = MeVo.instance.vip >= plGoods.vipLimit;

			//已售罄
			NGUITools.FindChild(item,"sq").SetActive(plGoods.saleType != (int)com.game.consts.StoreShopConst.PLimitSaleType.INTEGRAL
			    && plGoods.count == 0
				&& levelMeet
			   	&& plGoods.sum != 0);
			

			// Rows cloned from the template may lack an ItemContainer, so one is added and
			// initialised on first use.
			ItemContainer ic = NGUITools.FindChild (item, "item").GetComponent<ItemContainer> ();
			if(ic == null)
			{
				ic = NGUITools.FindChild(item,"item").AddComponent<ItemContainer>().initContainer();
			}
			ic.setGoods (plGoods.items[0].key);
			ic.setItemCount (plGoods.items [0].val);
			ic.updateGoodsSprite ();
			#region 添加特效
			// Renamed before Destroy because Unity destroys at the end of the frame. Without the
			// rename, a later FindChild for "effect" could still find the dying object.
			GameObject effect = NGUITools.FindChild (ic.gameObject, "effect");
			if (effect != null) {
				effect.name = "_effect";
				GameObject.Destroy (effect);
				effect = null;
			}
			if (plGoods.effect > 0) {
				string url = UrlUtils.GetUIEffectUrl (plGoods.effect.ToString ());
				// When the asset arrives, any "effect" child present at that point is removed, so
				// the new instance replaces it.
				AssetManager.Instance.LoadAsset<GameObject> (url, (obj) => {
					effect = NGUITools.FindChild (ic.gameObject, "effect");
					if (effect != null) {
						effect.name = "_effect";
						GameObject.Destroy (effect);
						effect = null;
					}
					if (obj != null) {
						GameObject gameObj = GameObject.Instantiate (obj) as GameObject;
						module.effect.CommonEffectControler.DoGameObject (gameObj, url);
						gameObj.SetActive (false);
						gameObj.name = "effect";
						// The prefab's local scale is saved and restored because setting
						// transform.parent keeps the world transform, which would change
						// localScale.
						Vector3 tempScale = gameObj.transform.localScale;
						gameObj.transform.parent = ic.transform;
						gameObj.transform.localPosition = Vector3.zero;
						gameObj.transform.localScale = tempScale;
						gameObj.transform.localEulerAngles = Vector3.zero;
						gameObj.SetActive (true);
					}
				});
			} else {
				effect = NGUITools.FindChild (ic.gameObject, "effect");
				if (effect != null) {
					GameObject.Destroy (effect);
					effect = null;
				}
			}
			#endregion

			UILabel name = NGUITools.FindInChild<UILabel> (item, "name");
			UILabel old_price = NGUITools.FindInChild<UILabel> (item, "price/old_price");
			UILabel old_title = NGUITools.FindInChild<UILabel> (item, "price/old_price/title");
			UILabel cur_price = NGUITools.FindInChild<UILabel> (item, "price/cur_price");
			
			UISprite price_line = NGUITools.FindInChild<UISprite> (item, "price/line");
			UILabel txtDesc = NGUITools.FindInChild<UILabel> (item, "desc");
			UILabel txtTime = NGUITools.FindInChild<UILabel> (item, "time");
			
			UISprite sprClock = NGUITools.FindInChild<UISprite> (item, "price/old_price/icon");
			UISprite sprRebuild = NGUITools.FindInChild<UISprite> (item, "price/cur_price/icon");
			
			UISprite sprTag = NGUITools.FindInChild<UISprite> (item, "tag");
			
			name.text = plGoods.name;
			sprTag.spriteName = "mall_" + plGoods.tag;
			if (plGoods.items.Count > 0) {
				name.color = GoodsConst.GetColor(plGoods.items[0].key);
			}
			
			sprRebuild.spriteName = sprClock.spriteName =StoreShopConst.getMoneyIconByMoneyType((StoreShopConst.MoneyType)plGoods.moneyType);
			

			// With value 0 only price is shown, under the MallView_100 title and without the
			// strike line. Otherwise value is shown as the old price and price as the current one.
			if (plGoods.value == 0) {//原价为零，不显示
				NGUITools.SetActive(cur_price,false);
				old_title.text = LanguageManager.GetWord ("MallView_100");
				old_price.text = plGoods.price.ToString ();
				
				NGUITools.SetActive(price_line,false);
				
			} else {//原价不为零，显示
				NGUITools.SetActive(cur_price,true);
				old_title.text = LanguageManager.GetWord ("MallView_200");
				old_price.text = plGoods.value.ToString ();
				cur_price.text = plGoods.price.ToString ();
				NGUITools.SetActive(price_line,true);
			}
			
			txtDesc.text = string.Empty;
			
			// Sale types that neither case names keep the empty description at this point.
			switch(plGoods.saleType)
			{
				case (byte)StoreShopConst.PLimitSaleType.SOLD_LIST_CONS :
				{
					if(levelMeet)
					{
						txtDesc.text = "VIP "+ MeVo.instance.vip;
					}
					else{
						txtDesc.text = string.Format("[db0d0d]{0}[-]","VIP "+ plGoods.vipLimit)+ LanguageManager.GetWord("MallView_400")+string.Format("[03cc04]{0}[-]",plGoods.count+ "/" + plGoods.sum);
					}
					break;
				}
				case (byte)StoreShopConst.PLimitSaleType.SOLD_LIST_RECHARGE :
				case (byte)StoreShopConst.PLimitSaleType.TIMES_RECHARGE :
				{
					if(levelMeet)
					{
						txtDesc.text = "VIP "+ MeVo.instance.vip;
					}
					else{
						txtDesc.text = string.Format("[db0d0d]{0}[-]","VIP "+ plGoods.vipLimit)+ LanguageManager.GetWord("MallView_500")+string.Format("[03cc04]{0}[-]",plGoods.count+ "/" + plGoods.sum);
					}
					break;
				}
			}
			

			// Appends the count/sum pair, e.g. count 2 and sum 5 give "2/5" in green.
			if(levelMeet)
			{
				if(plGoods.saleType == (byte)StoreShopConst.PLimitSaleType.SOLD_LIST_CONS || 
				   	plGoods.saleType == (byte)StoreShopConst.PLimitSaleType.TIMES_CONS )
				{
					txtDesc.text = txtDesc.text + LanguageManager.GetWord("MallView_700") + string.Format("[03cc04]{0}[-]",plGoods.count+ "/" + plGoods.sum);
				}
				else if(plGoods.saleType == (byte)StoreShopConst.PLimitSaleType.SOLD_LIST_RECHARGE || 
				   	plGoods.saleType == (byte)StoreShopConst.PLimitSaleType.TIMES_RECHARGE )
				{
					txtDesc.text = txtDesc.text + LanguageManager.GetWord("MallView_800") + string.Format("[03cc04]{0}[-]",plGoods.count+ "/" + plGoods.sum);
				}
			}

			// Overwrites any earlier text. A sum of uint.MaxValue is shown as the MallView_1400
			// word instead of a number.
			if(plGoods.saleType == (byte)StoreShopConst.PLimitSaleType.SOLD_LIST_SINGLE_RECHARGE)//充值
			{
				txtDesc.text = string.Format(LanguageManager.GetWord("MallView_1300"),plGoods.sum == uint.MaxValue? LanguageManager.GetWord("MallView_1400"):plGoods.sum.ToString());
			}

			//计时
			if (plGoods.startTime > 0) {//限时需要总倒计时
				NGUITools.SetActive(txtTime,true);
				updateTime += () => {
					if (SystemData.ServerTime.Instance.Timestamp < plGoods.endTime) {
						txtTime.text = TimeUtil.GetTimeHhmmss ((int)(plGoods.endTime - SystemData.ServerTime.Instance.Timestamp));
					} else {
						txtTime.text = string.Empty;
					}
				};
				item.SetActive (plGoods.startTime <= SystemData.ServerTime.Instance.Timestamp && plGoods.endTime >= SystemData.ServerTime.Instance.Timestamp);
			} else {
				txtTime.text = null;
				NGUITools.SetActive(txtTime,false);
				item.SetActive(true);
			}
			// Checks run in order: VIP level, then remaining count for consume or recharge sale
			// types, then the time window. Only if all pass does the buy panel open with this
			// tab's type.
			item.GetComponent<Button>().onClick = obj=> {
				
				if (MeVo.instance.vip < plGoods.vipLimit) {//VIP不够
					
					MessageManager.ShowError(LanguageManager.GetWord("MallView_900"));
					return ;
				}
				else if(plGoods.saleType == (byte)StoreShopConst.PLimitSaleType.SOLD_LIST_CONS ||
							plGoods.saleType == (byte)StoreShopConst.PLimitSaleType.TIMES_CONS
						)
				{
					if(plGoods.count <= 0)
					{
						MessageManager.Show(LanguageManager.GetWord("MallView_1000"));
						return ;
					}
				}else if(plGoods.saleType == (byte)StoreShopConst.PLimitSaleType.SOLD_LIST_RECHARGE ||
						 plGoods.saleType == (byte)StoreShopConst.PLimitSaleType.TIMES_RECHARGE ||
						 plGoods.saleType == (byte)StoreShopConst.PLimitSaleType.SOLD_LIST_SINGLE_RECHARGE 
						)
				{
					if(plGoods.count <= 0)
					{
						MessageManager.Show(LanguageManager.GetWord("MallView_1100"));
						return ;
					}
				}
				
				
				if(plGoods.startTime > 0)
				{
					if(plGoods.startTime > SystemData.ServerTime.Instance.Timestamp ||  plGoods.endTime < SystemData.ServerTime.Instance.Timestamp)
					{
						MessageManager.Show(LanguageManager.GetWord("MallView_1200"));
						return ;
					}
				}
				buyView.OpenView(plGoods,(byte)openType);
			};
		}

		/// <summary>
		/// Only the buy panel is torn down here.
		/// </summary>
		public override void Destroy ()
		{
			if (buyView != null) {
				buyView.destroy ();
			}
		}
		
		/// <summary>
		/// Does nothing when MallMode has no subtype list for this tab. Otherwise it sorts the list
		/// in place with MallMode's comparer and has MallMode build the tab items, using leftItem
		/// as the template.
		/// </summary>
		public void UpdateLeftItem ()
		{
			List<PSubTypeInfo> _subTypeList =	Singleton<MallMode>.Instance.GetListSubTypeInfo((byte)openType);
			if(_subTypeList == null ){ return ;}
			_subTypeList.Sort(Singleton<MallMode>.Instance.CompareListsubTypeFunc);
			Singleton<MallMode>.Instance.MakeLeftItems(leftParentObj, (byte)openType, _subTypeList.Count, leftItem, _subTypeList);
		}
	}

}

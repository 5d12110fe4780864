/*
 * Hosts the mall window, which holds three singleton sub-views (MallView for the item and limit
 * tabs, MallVipView and ConversionView) bound to child objects of its own prefab. Init attaches
 * and closes the sub-views, then hooks four toggles whose handlers each close the other sub-views
 * and open one. Callers pick a tab through OpenView or OpenLimitView, which store openType, the
 * limit subtype and the store type before the base OpenView runs. HandleAfterOpenView then turns
 * on the matching toggle, and that fires its handler. In TW_CHECK mode only the item tab is
 * reachable, and the VIP toggle's red mark follows MallMode.VipRedPoint through DataUpdated.
 */
using UnityEngine;
using Com.Game.Module.Waiting;
using com.game.consts;
using com.game.Public.Message;
using com.game.module.test;

namespace com.game.module.Mall
{
	public class MallShopView : BaseView<MallShopView>
	{
		/// <summary>
		/// Numbering starts at 1, so casting to byte gives the keys MallView hands to MallMode.
		/// default(OpenType) is 0, which matches no member, and MallView treats it as "unset".
		/// </summary>
		public enum OpenType
		{
			Item = 1,
			Limit,
			VIP,
			Conversion
		};

		private OpenType openType = OpenType.Item;
		public UIToggle btn_item ;
		public UIToggle btn_limit ;
		public UIToggle btn_vip ;
		public UIToggle btn_dh;//兑换
		private UISprite vip_hhhd;
		/// <summary>
		/// Subtype stored by OpenLimitView and used once by the limit toggle handler, which then
		/// resets it to 0.
		/// </summary>
		private byte limitSubType ;

		/// <summary>
		/// Store type passed to ConversionView when the conversion toggle turns on. Every open path
		/// sets it, falling back to arena when the caller gives none.
		/// </summary>
		private com.game.consts.StoreShopConst.StoreType ConversionViewOpenType = com.game.consts.StoreShopConst.StoreType.SHOPTYPE_ARENA ;
		public override string url {
			get {
				return "UI/Mall/MallShopView.assetbundle";
			}
		}

		public override ViewLayer layerType {
			get {
				return ViewLayer.TopLayer;
			}
		}

		public override bool isDestroy {
			get {
				return true;
			}
		}

		/// <summary>
		/// The sub-views are closed right after being bound, so only the toggle handlers open them.
		/// Item and limit share one handler, which tells them apart through UIToggle.current.
		/// </summary>
		protected override void Init ()
		{
			Button btn_close = NGUITools.FindInChild<Button>(gameObject,"btn_close");
			btn_close.onClick = (GameObject obj)=>{
				CloseView();
			};
			


			btn_item = NGUITools.FindInChild<UIToggle> (gameObject, "function/grid/0btn_menu_item");
			btn_limit =  NGUITools.FindInChild<UIToggle> (gameObject, "function/grid/1btn_menu_limit");
			btn_vip =  NGUITools.FindInChild<UIToggle> (gameObject, "function/grid/2btn_menu_vip");
			vip_hhhd = this.FindInChild<UISprite>("function/grid/2btn_menu_vip/hhhd");
			NGUITools.SetActive(vip_hhhd,module.Mall.MallMode.Instance.VipRedPoint);
			btn_dh =  NGUITools.FindInChild<UIToggle> (gameObject, "function/grid/3btn_menu_duihuan");

			Singleton<MallView>.Instance.gameObject = NGUITools.FindChild (gameObject, "mall");
			Singleton<MallView>.Instance.CloseView ();
			
			Singleton<MallVipView>.Instance.gameObject = NGUITools.FindChild (gameObject, "vipMall");
			Singleton<MallVipView>.Instance.CloseView ();
			
			Singleton<ConversionView>.Instance.gameObject = NGUITools.FindChild (gameObject, "duihuan");
			Singleton<ConversionView>.Instance.CloseView ();

			btn_item.onStateChange = btn_limit.onStateChange = onToggleChange;
			btn_vip.onStateChange = onVipChage;
			btn_dh.onStateChange = onConversionChage;
			
			// Only the item toggle is left, moved to the origin; the open methods also force
			// openType to Item in this mode.
			if(GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
			{
				btn_item.transform.localPosition = new Vector3(0,0,0);
				btn_limit.SetActive(false);
				btn_vip.SetActive(false);
				btn_dh.SetActive(false);
			}
		}
		/// <summary>
		/// Setting value to true fires the toggle's onStateChange, so the matching sub-view opens
		/// here. openType must be set before OpenView for this to pick the right tab.
		/// </summary>
		protected override void HandleAfterOpenView()
		{
			if (openType == OpenType.Item) {
				btn_item.value = true;
			} else if (openType == OpenType.Limit) {
				btn_limit.value = true;
			} else if (openType == OpenType.VIP) {
				btn_vip.value = true;
			} else if (openType == OpenType.Conversion) {
				btn_dh.value = true;
			}
		}

		public override void RegisterUpdateHandler ()
		{
			module.Mall.MallMode.Instance.dataUpdated += DataUpdated;
		}

		public override void CancelUpdateHandler ()
		{
			module.Mall.MallMode.Instance.dataUpdated -= DataUpdated;
		}
		
		/// <summary>
		/// Only the VIP red-point code is handled; other MallMode codes are ignored here.
		/// </summary>
		public override void DataUpdated (object sender, int code)
		{
			if(code == module.Mall.MallMode.Instance.UPDATE_VIP_RED_POINT_UPDATE)
			{
				NGUITools.SetActive(vip_hhhd,module.Mall.MallMode.Instance.VipRedPoint);
			}
		}

		/// <summary>
		/// Clears the three sub-views and MallMode's left-item lists before the base teardown.
		/// </summary>
		public override void Destroy ()
		{	
			Singleton<ConversionView>.Instance.Clear();
			Singleton<MallView>.Instance.Clear ();
			Singleton<MallVipView>.Instance.Clear();
			
			Singleton<MallMode>.Instance.list_LimitleftItem.Clear();
			Singleton<MallMode>.Instance.list_VipleftItem.Clear();
			base.Destroy ();
		}

		/// <summary>
		/// Sub-views are closed first so none stays open after this window closes.
		/// </summary>
		protected override void HandleBeforeCloseView ()
		{
			Singleton<ConversionView>.Instance.CloseView();
			Singleton<MallView>.Instance.CloseView ();
			Singleton<MallVipView>.Instance.CloseView();
			base.HandleBeforeCloseView ();
		}
		/// <summary>
		/// Starts at 1 and is put back to 1 after each use; the item, limit and VIP handlers copy
		/// it into MallMode.subType.
		/// </summary>
		private byte subType = 1;
		/// <summary>
		/// Example: after OpenLimitView(3), turning on limit sets MallMode.subType to 1, then to 3,
		/// and limitSubType becomes 0. A later switch back to limit therefore uses subtype 0.
		/// </summary>
		private void onToggleChange (bool state)
		{
			if (state) {
				module.Mall.MallMode.Instance.subType = subType;
				subType = 1 ;
				Singleton<ConversionView>.Instance.CloseView();
				Singleton<MallVipView>.Instance.CloseView();
				
				if (UIToggle.current == btn_item) {
					Singleton<MallView>.Instance.OpenViewForShop (OpenType.Item);	
				} else if (UIToggle.current == btn_limit) {
					module.Mall.MallMode.Instance.subType = limitSubType;
					limitSubType = 0 ;
					Singleton<MallView>.Instance.OpenViewForShop (OpenType.Limit);	
				} 
			}
		}

		/// <summary>
		/// Unlike the other handlers, this one leaves MallMode.subType unchanged.
		/// </summary>
		private void onConversionChage(bool state)
		{
			if (state) {
				Singleton<MallView>.Instance.CloseView ();
				Singleton<MallVipView>.Instance.CloseView();
				Singleton<ConversionView>.Instance.OpenView(ConversionViewOpenType);
			}
		}

		private void onVipChage(bool state)
		{
			if (state) {
				module.Mall.MallMode.Instance.subType = subType;
				subType = 1 ;
				Singleton<ConversionView>.Instance.CloseView();
				Singleton<MallView>.Instance.CloseView();
				Singleton<MallVipView>.Instance.OpenView();
			}
		}



		/// <summary>
		/// The callback is stored only after OpenView returns, so any read of openShopViewcallback
		/// made while OpenView runs sees the earlier value.
		/// </summary>
		public void OpenLimitView (byte subType,OpenShopViewCallBack callback = null)
		{
			openType = OpenType.Limit;
			if(GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
			{
				openType = OpenType.Item;
			}
			limitSubType = subType ;
			ConversionViewOpenType = com.game.consts.StoreShopConst.StoreType.SHOPTYPE_ARENA ;
			OpenView ();
			//延迟声明
			openShopViewcallback = callback ;	
		}
		/// <summary>
		/// This overload leaves openShopViewcallback as it was.
		/// </summary>
		public void OpenView (OpenType openType,com.game.consts.StoreShopConst.StoreType _conversionViewOpenType = com.game.consts.StoreShopConst.StoreType.SHOPTYPE_ARENA)
		{
			this.openType = openType;
			if(GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
			{
				this.openType = OpenType.Item;
			}
			ConversionViewOpenType = _conversionViewOpenType ;
			OpenView ();	
		}
		public void OpenView (OpenType openType,OpenShopViewCallBack callback,com.game.consts.StoreShopConst.StoreType _conversionViewOpenType = com.game.consts.StoreShopConst.StoreType.SHOPTYPE_ARENA)
		{
			this.openType = openType;	
			if(GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
			{
				this.openType = OpenType.Item;
			}
			ConversionViewOpenType = _conversionViewOpenType ;
			OpenView ();	
			//延迟声明
			openShopViewcallback = callback ;
		}

		/// <summary>
		/// MallView.UpdateViewByBuy calls this, while it is non-null, each time it refreshes its
		/// goods list.
		/// </summary>
		public OpenShopViewCallBack openShopViewcallback  ; 	//打开界面回调
	}
}

/*
 * A tabbed shop container in which six toggles each map to a store type. The checked toggle
 * decides which store the shared StoreShopView opens, and that view is rooted at this view's
 * "StoreView" child. OpenView(shopType) records the type before the base open, so
 * HandleAfterOpenView can check the matching tab and open that store. Later tab switches reach the
 * same setTabView through onToggleChange. Closing, clearing and destroying this view are passed on
 * to StoreShopView.
 */
using com.game.consts;
using com.game.module.test;
using com.game.vo;
using UnityEngine;

namespace com.game.module.Mall
{
	class ConversionView : BaseView<ConversionView>
	{
		public UIToggle toggle1;
		public UIToggle toggle2;
		public UIToggle toggle3;
		public UIToggle toggle4;
		public UIToggle toggle5;
		public UIToggle toggle6;
		/// <summary>
		/// Picks the starting tab. It keeps the value from the last OpenView(shopType) call, so the
		/// plain base OpenView reuses it.
		/// </summary>
		public StoreShopConst.StoreType openType = StoreShopConst.StoreType.SHOPTYPE_PVPDUEL;

		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.NoneLayer;
			}
		}

		public override bool isDestroy
		{
			get
			{
				return false;
			}
		}

		protected override void Init()
		{
			toggle1 = FindInChild<UIToggle>("tab/scrollview/Grid/toggle1");
			toggle2 = FindInChild<UIToggle>("tab/scrollview/Grid/toggle2");
			toggle3 = FindInChild<UIToggle>("tab/scrollview/Grid/toggle3");
			toggle4 = FindInChild<UIToggle>("tab/scrollview/Grid/toggle4");
			toggle5 = FindInChild<UIToggle>("tab/scrollview/Grid/toggle5");
			toggle6 = FindInChild<UIToggle>("tab/scrollview/Grid/toggle6");

			// All six toggles share one handler, and setTabView finds the checked tab by reading
			// their values in order.
			toggle1.onStateChange = onToggleChange;
			toggle2.onStateChange = onToggleChange;
			toggle3.onStateChange = onToggleChange;
			toggle4.onStateChange = onToggleChange;
			toggle5.onStateChange = onToggleChange;
			toggle6.onStateChange = onToggleChange;

			// Gives the StoreShopView singleton this view's StoreView child as its game object, so
			// the store pages open inside this view.
			Singleton<Store.StoreShopView>.Instance.gameObject = FindChild("StoreView");
		}

		public void OpenView(StoreShopConst.StoreType shopType)
		{
			// Set before opening so that HandleAfterOpenView, which runs after the base open,
			// picks the tab for this type.
			openType = shopType;
			base.OpenView();
		}

		protected override void HandleAfterOpenView()
		{
			switch (openType)
			{
				// SHOPTYPE_ARENA shares its branch with default, so any unlisted type falls back
				// to the first tab.
				case StoreShopConst.StoreType.SHOPTYPE_ARENA:
				default:
					toggle1.value = true;
					break;
				case StoreShopConst.StoreType.SHOPTYPE_PVPDUEL:
					toggle2.value = true;
					break;
				case StoreShopConst.StoreType.SHOPTYPE_WANGXIANTAI:
					toggle3.value = true;
					break;
				case StoreShopConst.StoreType.SHOPTYPE_YUANZHENG:
					toggle4.value = true;
					break;
				case StoreShopConst.StoreType.SHOPTYPE_GUILD:
					toggle5.value = true;
					break;
				case StoreShopConst.StoreType.SHOPTYPE_LIVENESS:
					toggle6.value = true;
					break;
			}

			// Opens the store for whichever tab is now checked, without relying on the toggle's
			// change event.
			setTabView();
		}

		protected override void HandleBeforeCloseView()
		{
			Singleton<Store.StoreShopView>.Instance.CloseView();
		}

		private void onToggleChange(bool state)
		{
			// The event from a toggle turning off is ignored, so one tab switch opens the store
			// only once.
			if (state)
			{
				setTabView();
			}
		}

		private void setTabView()
		{
			// The first checked toggle in order wins; if none is checked, no store is opened.
			if (toggle1.value)
			{
				Singleton<Store.StoreShopView>.Instance.OpenView(StoreShopConst.StoreType.SHOPTYPE_ARENA);
			}
			else if (toggle2.value)
			{
				Singleton<Store.StoreShopView>.Instance.OpenView(StoreShopConst.StoreType.SHOPTYPE_PVPDUEL);
			}
			else if (toggle3.value)
			{
				Singleton<Store.StoreShopView>.Instance.OpenView(StoreShopConst.StoreType.SHOPTYPE_WANGXIANTAI);
			}
			else if (toggle4.value)
			{
				Singleton<Store.StoreShopView>.Instance.OpenView(StoreShopConst.StoreType.SHOPTYPE_YUANZHENG);
			}
			else if (toggle5.value)
			{
				Singleton<Store.StoreShopView>.Instance.OpenView(StoreShopConst.StoreType.SHOPTYPE_GUILD);
			}
			else if (toggle6.value)
			{
				Singleton<Store.StoreShopView>.Instance.OpenView(StoreShopConst.StoreType.SHOPTYPE_LIVENESS);
			}
		}

		public override void Clear()
		{
			// The embedded store view is cleared before the base clear; Destroy does the same
			// before the base destroy.
			Singleton<Store.StoreShopView>.Instance.Clear();
			base.Clear();
		}

		public override void Destroy()
		{
			Singleton<Store.StoreShopView>.Instance.Clear();
			base.Destroy();
		}
	}
}

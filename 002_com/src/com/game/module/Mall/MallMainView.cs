/*
 * Runs the mall window as a tab host. Opening records which tab to start on. Init finds the
 * controls and binds the shared PayView and FirstPayView singletons to the "pay" and "firstpay"
 * child objects, and HandleAfterOpenView wires the tab toggles to onToggleChange. Selecting a tab
 * sets the title and swaps which child view is open, and the chosen pay mode is kept in the static
 * currSelectPayMode for MallMode.GetGoodsCode to read. MallMode first-pay updates refresh the
 * first-pay marker, and a claimed first-pay reward closes the whole window.
 */
using System.Collections.Generic;
using com.game.manager;
using com.game.module.login;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.sound;
using UnityEngine;
using Assets.Plugins.SDKManager;


namespace com.game.module.Mall
{
	class MallMainView : BaseView<MallMainView>
	{	
		public enum OpenType
		{
			Pay,			//充值
			FirstPay,		//首充
		}
		
		public override string url { get {return "UI/Mall/MallView.assetbundle"; } }
		public override ViewLayer layerType { get{ return ViewLayer.MiddleLayer; } }
		public override bool isDestroy { get{ return true; } }
		
		private Button btn_close;
		
		public UIToggle btn_pay;
		public UIToggle btn_firstpay;
		public UIToggle btn_otherPay;
		
		private UIGrid grid;
		private UILabel labTitle;
		
		private UISprite hhhd_firstpay;

		/// <summary>
		/// Start tab read by Init. OpenView(OpenType) or PaySelectViewOpenPay sets it before the
		/// base open, and it keeps its value until one of them is called again.
		/// </summary>
		private OpenType openType = OpenType.FirstPay;
		
		
		/// <summary>
		/// onToggleChange looks up the selected pay toggle here, so every pay toggle that can be
		/// switched on must be registered.
		/// </summary>
		private Dictionary<UIToggle, MONEY_PAY_MODE> modeDic = new Dictionary<UIToggle, MONEY_PAY_MODE>();
		public static MONEY_PAY_MODE currSelectPayMode;

		/// <summary>
		/// Clears both child page singletons, whose gameObject fields Init points at children of
		/// this window.
		/// </summary>
		public override void Destroy()
		{
			Singleton<PayView>.Instance.Clear();
			Singleton<FirstPayView>.Instance.Clear();

		}

	

		protected override void Init()
		{
			btn_close = NGUITools.FindInChild<Button>(gameObject, "btn_close");
			grid = NGUITools.FindInChild<UIGrid>(gameObject, "function/grid");
			btn_firstpay = (UIToggle)NGUITools.FindInChild<UIToggle>(grid.gameObject, "0btn_menu_firstpay");
			btn_pay = (UIToggle)NGUITools.FindInChild<UIToggle>(grid.gameObject, "1btn_menu_chongzhi");
			
			// 创建一个新的toggle，特殊处理
			btn_otherPay = NGUITools.AddChild(btn_pay.transform.parent.gameObject, btn_pay.gameObject).GetComponent<UIToggle>();
			btn_otherPay.FindInChild<UILabel>("hightlight/label").text = LanguageManager.GetWord("MallMainView_400");
			btn_otherPay.FindInChild<UILabel>("background/label").text = LanguageManager.GetWord("MallMainView_500");
			
			labTitle = FindInChild<UILabel>("bg/title_bg/title");
			hhhd_firstpay = (UISprite)NGUITools.FindInChild<UISprite>(btn_firstpay.gameObject,"hhhd");
			
			// The first-pay marker starts hidden; ShowTips shows it only while the reward is
			// claimable.
			NGUITools.SetActive(hhhd_firstpay,false);

			Singleton<PayView>.Instance.gameObject = FindChild("pay");
			Singleton<FirstPayView>.Instance.gameObject = FindChild("firstpay");
			// The first-pay tab is hidden once the status is HASGET, and that also steers the
			// start tab choice below.
			btn_firstpay.SetActive(Singleton<MallMode>.Instance.firstPayStatus != MallMode.FirstPayStatus.HASGET);
			btn_pay.SetActive(Singleton<LoginMode>.Instance.PaymentOpened);
			
            initPayTab();
			
			switch (openType)
			{
			case OpenType.FirstPay:
				// activeInHierarchy reflects the SetActive call above, so a claimed first-pay
				// reward falls back to the pay tab.
				if (btn_firstpay.gameObject.activeInHierarchy)//没有领取要显示首充等
                {
					btn_firstpay.value = true;
				}
				else
				{
					btn_pay.startsActive = true;
				}
				break;
			case OpenType.Pay:
				btn_pay.value = true;
				break;
			
			}

            // Re-lays out the grid after tabs were shown, hidden or added.
            grid.Reposition();
		}
		
		
		/**开启第三方渠道充值**/
		private void initPayTab()
		{
            // Both pay tabs are hidden, then btn_pay alone is shown again. The cloned tab
            // therefore stays hidden, and the pay tab is visible whatever the PaymentOpened check
            // in Init gave. Only btn_pay is registered, with GameConfig.Money_Pay_MODE.
            btn_pay.SetActive(false);
            btn_otherPay.SetActive(false);
		    btn_pay.SetActive(true);
		    modeDic.Add(btn_pay, GameConfig.Money_Pay_MODE);
			
		}

		public void ShowTips()
		{
			NGUITools.SetActive(hhhd_firstpay,Singleton<MallMode>.Instance.firstPayStatus == MallMode.FirstPayStatus.CANGET);
		}
		
		protected override void HandleAfterOpenView()
		{
			btn_close.onClick = onCloseClick;
			btn_pay.onStateChange = onToggleChange;
			btn_firstpay.onStateChange = onToggleChange;
			btn_otherPay.onStateChange = onToggleChange;
			ShowTips();
		}

		public override void CloseView()
		{
			// Both child pages are closed before the base close so neither stays open without the
			// host window.
			Singleton<PayView>.Instance.CloseView();
			Singleton<FirstPayView>.Instance.CloseView();
			base.CloseView();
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
			// Code 3 (first-pay status) and code 4 (reward claimed) both change whether the
			// first-pay marker shows; code 4 also closes the window.
			if(Singleton<MallMode>.Instance.UPDATE_FIRST_PAY_REWARD == code || Singleton<MallMode>.Instance.UPDATE_FIRST_PAY_INFO == code)
			{
				ShowTips();
			}
			if(Singleton<MallMode>.Instance.UPDATE_FIRST_PAY_REWARD == code)
			{
				CloseView();
			}
		}
		
		private void onCloseClick(GameObject go)
		{
			CloseView();
		}
		
		private void onToggleChange(bool state)
		{
			// Calls with false are ignored, so only the toggle being switched on drives the page
			// change.
			if(state)
			{
				if(UIToggle.current == btn_pay || UIToggle.current == btn_otherPay)
				{
					labTitle.text = LanguageManager.GetWord("MallMainView_100");
					
                    // The chosen mode is published statically so MallMode.GetGoodsCode picks the
                    // matching goods code list.
                    currSelectPayMode = modeDic[UIToggle.current];
                    //sdk充值更新数据
				   if (!Singleton<PayView>.Instance.IsOpened){
                        // An already open PayView is refreshed instead of being opened again.
                        Singleton<PayView>.Instance.OpenView();
                    }
                    else{
				        Singleton<PayView>.Instance.updateView();
                    }
					Singleton<FirstPayView>.Instance.CloseView();
				}
				else if(UIToggle.current == btn_firstpay)
				{
					labTitle.text = LanguageManager.GetWord("MallMainView_200");
					Singleton<PayView>.Instance.CloseView();
					Singleton<FirstPayView>.Instance.OpenView();
				}
			}
		}
		
		public void OpenView(OpenType openType)
		{
			// Stored before base.OpenView so Init sees it when choosing the start tab.
			this.openType = openType;
			base.OpenView();
		}
		
		public void PaySelectViewOpenPay()
		{
			// Same effect as OpenView(OpenType.Pay).
			this.openType = OpenType.Pay;
			base.OpenView();
		}
	}
}

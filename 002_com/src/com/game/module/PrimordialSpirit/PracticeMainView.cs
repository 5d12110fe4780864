/*
 * Hosts four practice sub-views (Medicine, PrimordialSpirit, TianGong, Power) as tabs inside one
 * middle-layer window. Init binds each sub-view singleton to a child GameObject and records it in
 * viewDic with its title and toggle. OpenView stores the requested tab, and after opening, a
 * coroutine turns that tab's toggle on one frame later. Every toggle change goes through
 * TabViewOnClick, which checks the level gate and either switches at once through onChangeView or,
 * for Medicine and TianGong, requests data and lets UpdateHandler switch when the model reports
 * back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using com.game.manager;
using com.game.module.PrimordialSpirit;
using com.game.module.test;
using Com.Game.Module.Waiting;
using UnityEngine;

using Assets.Scripts.com.game.module.Alchemy.Medicine;
using Assets.Scripts.com.game.module.Power;
using com.game.Public.Rules;
using com.game.module.tiangong;

namespace com.game.module.PrimordialSpirit
{
    /// <summary>
    /// Links one tab's title, toggle and sub-view; onChangeView uses all three when switching.
    /// </summary>
    public class TabItem
    {
        public string title;

        public UIToggle tabBtn;

        public IView view;

        public TabItem(string title, UIToggle tabBtn, IView view)
        {
            this.title = title;
            this.tabBtn = tabBtn;
            this.view = view;
        }
    }
	class PracticeMainView : BaseView<PracticeMainView>
	{
		public Button btn_close;

		/// <summary>
		/// Filled once in initTabView with all four tab types and looked up by tab type, so a type
		/// without an entry cannot be opened.
		/// </summary>
		private Dictionary<PracticeViewType, TabItem> viewDic = new Dictionary<PracticeViewType, TabItem>();

		/// <summary>
		/// Tab chosen by OpenView or by the last toggle that passed its level gate; a failed gate
		/// leaves it unchanged, so the previous tab is shown again.
		/// </summary>
		public PracticeViewType currentClickNavID;

		public TabItem currViewItem;

        public UIToggle chkMedicine;
        public UIToggle chkPrimordial;//元灵界面
        public UIToggle chkTianGong;//天工秘室界面
        public UIToggle chkPower;//雷界
        private GameObject hhhd_medicine;
        private GameObject hhhd_primordial; //元灵红点
        private GameObject hhhd_power; //雷界

        private UILabel txtTitle;
        private UIWidgetContainer rules;	//规则按钮
        /// <summary>
        /// Set when the PrimordialSpirit tab is refused. While it is set, turning Medicine on
        /// switches tabs directly instead of requesting the medicine list. It is cleared after each
        /// direct switch and on every opening.
        /// </summary>
        private bool bLevelLimit = false;
        /// <summary>
        /// Time after which Update re-reads the Power red dot; because it starts at 0, the first
        /// Update reads it immediately.
        /// </summary>
        private float nextShowTipsTime;	// 刷新红点显示标志

		public override string url
		{
			get
			{
				return "UI/PrimordialSpirit/PrimordialSpiritView.assetbundle";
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

		/// <summary>
		/// HandleAfterOpenView reads currentClickNavID to choose the tab to select, so it is stored
		/// before opening.
		/// </summary>
		public void OpenView(PracticeViewType viewType = PracticeViewType.Medicine)
		{
			currentClickNavID = viewType;
			base.OpenView();
		}
		public override void CloseView()
		{
			base.CloseView();
		}

		protected override void Init()
		{
			this.btn_close = this.FindInChild<Button>("btn_close");
			this.btn_close.onClick = delegate(UnityEngine.GameObject go)
			{
				this.CloseView();
			};
            this.txtTitle = this.FindInChild<UILabel>("diban/title_bg/label");
            this.initTabView();
		}

		/// <summary>
		/// 创建组件
		/// </summary>
        private void initTabView()
        {
            // Each sub-view singleton is pointed at a child of this window and hidden until
            // onChangeView opens it.
            this.chkMedicine = FindInChild<UIToggle>("tab/ckb_medicine");
            this.chkPrimordial = FindInChild<UIToggle>("tab/ckb_primordial");
            this.chkTianGong = FindInChild<UIToggle>("tab/ckb_tiangong");
            this.chkPower = FindInChild<UIToggle>("tab/ckb_power");
            this.rules = this.FindInChild<UIWidgetContainer>("rule");
            // The rule button is visible only for TianGong and Power (see onChangeView), and each
            // opens its own rule window, 63 or 69, the same ids used for their level checks.
            this.rules.onClick = delegate(UnityEngine.GameObject go)
            {
                if (currentClickNavID == PracticeViewType.TianGong )
                {
                    // Show Rule view
                    RulesView.instance.ShowWindow(63, null);
                   
                }
                else if( currentClickNavID == PracticeViewType.Power)
                {

                    RulesView.instance.ShowWindow(69, null);
                }
            };
            this.rules.SetActive(false);
            this.hhhd_medicine = NGUITools.FindChild(this.chkMedicine.gameObject, "hhhd");
            this.hhhd_primordial = NGUITools.FindChild(this.chkPrimordial.gameObject, "hhhd");
            this.hhhd_power = NGUITools.FindChild(this.chkPower.gameObject, "hhhd");
            hhhd_power.SetActive(false);
            Singleton<MedicineView>.Instance.gameObject = this.FindChild("Medicine");
            Singleton<MedicineView>.Instance.gameObject.SetActive(false);
            Singleton<PrimordialSpiritView>.Instance.gameObject = this.FindChild("PrimordialSpirit");
            Singleton<PrimordialSpiritView>.Instance.gameObject.SetActive(false);
            Singleton<TianGongView>.Instance.gameObject = this.FindChild("TianGongView");
            Singleton<TianGongView>.Instance.gameObject.SetActive(false);
            Singleton<PowerView>.Instance.gameObject = this.FindChild("Power");
            Singleton<PowerView>.Instance.gameObject.SetActive(false);

            this.viewDic[PracticeViewType.PrimordialSpirit] = new TabItem(LanguageManager.GetWord("PracticeMainView_100"), this.chkPrimordial, Singleton<PrimordialSpiritView>.Instance);
            this.viewDic[PracticeViewType.Medicine] = new TabItem( LanguageManager.GetWord("PracticeMainView_200"), this.chkMedicine, Singleton<MedicineView>.Instance);
            this.viewDic[PracticeViewType.TianGong] = new TabItem( LanguageManager.GetWord("PracticeMainView_300"), this.chkTianGong, Singleton<TianGongView>.Instance);
            this.viewDic[PracticeViewType.Power] = new TabItem(LanguageManager.GetWord("PracticeMainView_400"), this.chkPower, Singleton<PowerView>.Instance);
            
            // All four toggles share one handler, which tells them apart through UIToggle.current.
            EventDelegate.Add(chkPrimordial.onChange, this.TabViewOnClick);
            EventDelegate.Add(chkMedicine.onChange, this.TabViewOnClick);
            EventDelegate.Add(chkTianGong.onChange, this.TabViewOnClick);
            EventDelegate.Add(chkPower.onChange, this.TabViewOnClick);
        }

		protected override void HandleAfterOpenView()
		{
			base.HandleAfterOpenView();
            // Resets the level flag and the red dots, then selects the stored tab one frame later;
            // the two Power requests run on every opening.
            this.bLevelLimit = false;
            hhhd_medicine.SetActive(Singleton<MedicineMode>.Instance.ShowTips);
            hhhd_power.SetActive(Singleton<Assets.Scripts.com.game.module.Power.PowerMode>.Instance.ShowTips); 
			TabItem item = this.viewDic[this.currentClickNavID];
			if (item != null)
			{
				// The coroutine needs a MonoBehaviour host, and the Medicine toggle is used only
				// for that.
				this.chkMedicine.StartCoroutine(this.delayToChangeToggle(item.tabBtn));
			}
            // 初始化雷界开启情况
            Singleton<Assets.Scripts.com.game.module.Power.PowerControl>.Instance.request1(1, false);
            Singleton<Assets.Scripts.com.game.module.Power.PowerControl>.Instance.request1(2, false);
		}
		/// <summary>
		/// Closes every sub-view, not only the current one, before the window itself closes.
		/// </summary>
		protected override void  HandleBeforeCloseView()
		{
			foreach (TabItem item in this.viewDic.Values)
			{
				item.view.CloseView();
			}
			base.HandleBeforeCloseView();
		}

		/// <summary>
		/// Clears each sub-view and empties viewDic, so the tabs cannot be used again until Init
		/// has rebuilt them.
		/// </summary>
		public override void Destroy()
		{
			foreach (TabItem item in this.viewDic.Values)
			{
				item.view.Clear();
			}
			this.viewDic.Clear();
		}

		/// <summary>
		/// Runs for every toggle change, on and off. Refreshing decides whether onChangeView
		/// switches immediately. Medicine and TianGong instead leave the switch to UpdateHandler
		/// after their data arrives, with the waiting view open. Turning a toggle off changes
		/// nothing but still runs the one-shot updateCallback.
		/// </summary>
		private void TabViewOnClick()
		{
			bool Refreshing = false;
			UIToggle obj = UIToggle.current;
			if (obj.Equals(this.chkPrimordial))
			{
				
			// If level gate 6 refuses, the tab type stays as it was and bLevelLimit is set; either
			// way the view is switched to currentClickNavID.
			if(UIToggle.current.value){ 
                if ( OpenLevelLimitManager.CheckOpenState(6, true) )
				{
				 	currentClickNavID = PracticeViewType.PrimordialSpirit;
                }  else {
                        this.bLevelLimit = true;
 
                }
				Refreshing  = true;
			}
			}
			else if (obj.Equals(this.chkMedicine))
			{
				// If level gate 3 passes and no refusal is pending, request the medicine list and
				// wait; otherwise switch to the current tab directly.
				if(UIToggle.current.value){ 
                    //判断等级
                    if (OpenLevelLimitManager.CheckOpenState(3, true) && !this.bLevelLimit)
                    {
                        //如果等级满足条件,正常运行
                        currentClickNavID = PracticeViewType.Medicine;

						Singleton<MedicineMode>.Instance.GetMedicineList();
                        Singleton<WaitingView>.Instance.OpenView();
                        Refreshing = false;
                    }
                    else
                    {
                        Refreshing = true;
                    }
            }
			}
			else if(obj.Equals(this.chkTianGong))
			{
                if (UIToggle.current.value)
                {
                    Refreshing = false;

                    // If level gate 63 passes, request the TianGong list and wait for code 5201.
                    // If it refuses, turn the Medicine toggle on, which runs this handler again
                    // for Medicine.
                    if (OpenLevelLimitManager.CheckOpenState(63, true))
                    {
                        currentClickNavID = PracticeViewType.TianGong;
						Singleton<TianGongControl>.Instance.GetTiangongInfoList();
						Singleton<WaitingView>.Instance.OpenView();
                    }
                    else {

                        this.chkMedicine.value = true;
                    }
                }
            }
            else if (obj.Equals(this.chkPower)) {
                if (UIToggle.current.value) {
                    
                    // Power needs no data request, so it switches directly; if the gate refuses,
                    // the previous tab is shown again.
                    if (OpenLevelLimitManager.CheckOpenState(69, true))
                    {
                        currentClickNavID = PracticeViewType.Power;
                         
                    }
                    Refreshing  = true;
                }
            
			}

			if ( Refreshing )
			{
				this.onChangeView(currentClickNavID);
				this.bLevelLimit = false;
			}

            if (this.updateCallback != null)
            {
                updateCallback();
                updateCallback = null;
            }
            
		}

		
		/// <summary>
		/// Closes the previous sub-view, makes the new one current, and shows the rule button only
		/// for TianGong and Power. It then turns the tab's toggle on, opens the view and sets the
		/// title.
		/// </summary>
		private void onChangeView(PracticeViewType type)
		{
			TabItem item = this.viewDic[type];
			if (item != null)
			{
				if (this.currViewItem != null)
				{
					this.currViewItem.view.CloseView();
				}
				this.currViewItem = item;
			}
            if (type == PracticeViewType.TianGong || type == PracticeViewType.Power) {
                rules.SetActive(true);
            }            else{
            
                rules.SetActive(false);
            }
			// Turning the toggle on here keeps the highlighted tab matched to the shown view when
			// a refused tab falls back to the previous one.
			this.currViewItem.tabBtn.value = true;
			this.currViewItem.view.OpenView();
			this.txtTitle.text = currViewItem.title;
		}

        public override void RegisterUpdateHandler()
        {
            Singleton<MedicineMode>.Instance.dataUpdated += UpdateHandler;
            Singleton<TianGongMode>.Instance.dataUpdated += UpdateHandler;
        }
        public override void CancelUpdateHandler()
        {
            Singleton<MedicineMode>.Instance.dataUpdated -= UpdateHandler;
            Singleton<TianGongMode>.Instance.dataUpdated -= UpdateHandler;
        }

        /// <summary>
        /// Shared by MedicineMode and TianGongMode, and only the type is compared, not the sender.
        /// The medicine list update and code 5201 complete the deferred switches started in
        /// TabViewOnClick, but only if that tab is still the selected one.
        /// </summary>
        private void UpdateHandler(object sender,int type)
        {
			if (Singleton<MedicineMode>.Instance.UPDATE_MEDICINE_LIST == type)
			{
                hhhd_medicine.SetActive(Singleton<MedicineMode>.Instance.ShowTips);
				if(currentClickNavID == PracticeViewType.Medicine)
				{
					this.onChangeView(currentClickNavID);
					Singleton<WaitingView>.Instance.CloseView();
				}	
			}
            else if (Singleton<MedicineMode>.Instance.UPDATE_MEDICINE == type)
            {
                hhhd_medicine.SetActive(Singleton<MedicineMode>.Instance.ShowTips);
            }
            else if (type == 5201)
            {
				if(currentClickNavID == PracticeViewType.TianGong)
				{
					this.onChangeView(currentClickNavID);
					Singleton<WaitingView>.Instance.CloseView();	
				}  	
            }
        }
		
        /// <summary>
        /// Waits one frame, then marks the toggle as starting active and turns it on, which fires
        /// TabViewOnClick for that tab.
        /// </summary>
        IEnumerator delayToChangeToggle(UIToggle toggle)
        {
            yield return 0;
            toggle.startsActive = true;
            toggle.value = true;
        }
		
		public override void Update()
		{
			// Polls PowerMode.ShowTips at most once per second, since no PowerMode event handler
			// is registered here.
			if(Time.time > nextShowTipsTime)
			{	
				hhhd_power.SetActive(Singleton<Assets.Scripts.com.game.module.Power.PowerMode>.Instance.ShowTips);
				this.nextShowTipsTime = Time.time + 1f;
			}
		}
	}
}

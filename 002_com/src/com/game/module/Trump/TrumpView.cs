/*
 * Hosts the main trump screen, whose list, operation, equip and upgrade sub-views are bound to
 * child objects of this view the first time it opens. HandleAfterOpenView hides the screen and
 * calls DelayShow, which binds the sub-views, hides all but the list, shows the tips area,
 * reactivates the screen and opens the list. Closing closes every sub-view. Destroy resets the
 * binding flag and clears the sub-views, so the next open binds them again. Update refreshes the
 * skill countdown while one is running.
 */
using UnityEngine;
using com.game.module.test;
using com.game.manager;
using com.game.vo;
using com.game.Public.Message;
using com.game.utils;
using Com.Game.Module.Role;
using Com.Game.Module.Tips;
using com.game.Public.Confirm;
using Com.Game.Utils;
using com.game.consts;

namespace Com.Game.Module.Trump {
	class TrumpView : BaseView<TrumpView> {
        /// <summary>
        /// Set once the sub-view singletons point at this view's children; Destroy resets it.
        /// </summary>
        private bool subViewInit = false;

        public EventDelegate.Callback UpdateCallback;

		public TrumpView(){
		}
		
		public override string url {
			get { return "UI/Trump/TrumpView.assetbundle"; }
		}
		
		public override int panelID {
			get { return 4; }
		}
		
		public override bool IsShowMoney{
			get {return true;}
		}
		
		public override ViewLayer layerType {
			get { return ViewLayer.MiddleLayer; }
		}
		
		public override ViewType viewType {
			get { return ViewType.CityView; }
		}

		public override bool waiting
        {
			get {return true;}
		} 

        public override bool isDestroy
        {
			get { return true;}
		}

        protected override void Init()
        {
            NGUITools.SetLayer(FindChild("tips"), LayerMask.NameToLayer("TopUI"));

        }
		
		protected override void HandleAfterOpenView()
        {
			base.HandleAfterOpenView();
			// Kept hidden until DelayShow has bound and arranged the sub-views.
			gameObject.SetActive(false);

            DelayShow();


		}

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();

            TrumpSkillTips.Instance.clear();

            Singleton<TrumpListView>.Instance.CloseView();
            Singleton<TrumpOperationView>.Instance.CloseView();
            Singleton<TrumpEquipView>.Instance.CloseView();
            Singleton<TrumpUpView>.Instance.CloseView();
        }
		
		void DelayShow()
        {
            InitSubView();
            Singleton<TrumpOperationView>.Instance.gameObject.SetActive(false);
            Singleton<TrumpEquipView>.Instance.gameObject.SetActive(false);
            Singleton<TrumpUpView>.Instance.gameObject.SetActive(false);
            NGUITools.FindChild(gameObject, "tips").SetActive(true);
            gameObject.SetActive(true);

            Singleton<TrumpListView>.Instance.OpenView();
		}

        /// <summary>
        /// Binds each sub-view singleton to a named child of this view and sets up the talent tips
        /// the first time it runs. The equip child goes to the Viewport layer.
        /// </summary>
        private void InitSubView()
        {
            if (!subViewInit)
            {
                Singleton<TrumpListView>.Instance.gameObject = NGUITools.FindChild(gameObject, "trumplist");
                Singleton<TrumpOperationView>.Instance.gameObject = NGUITools.FindChild(gameObject, "trumpOperation");
                Singleton<TrumpEquipView>.Instance.gameObject = NGUITools.FindChild(gameObject, "equip");
                NGUITools.SetLayer(Singleton<TrumpEquipView>.Instance.gameObject, LayerMask.NameToLayer("Viewport"));
                Singleton<TrumpUpView>.Instance.gameObject = NGUITools.FindChild(gameObject, "trumpUp");

                TrumpSkillTips.Instance.init(NGUITools.FindChild(gameObject, "tips/tipstalent"));
            }

            subViewInit = true;
        }
		
		public Button GetGuideButton()
        {
            return null;
        }

        public override void CloseView()
		{
			base.CloseView();
        }

        /// <summary>
        /// Refreshes the skill timer only while a skill view exists and the countdown is above
        /// zero.
        /// </summary>
        public override void Update()
        {
            if (Singleton<TrumpInfoView>.Instance.skillView != null && Singleton<TrumpMode>.Instance.skillPointInfo.countdown > 0)
            {
                Singleton<TrumpInfoView>.Instance.skillView.UpdateTimeInfo();
            }
        }

        /// <summary>
        /// Clearing subViewInit makes the next open bind the sub-views to the new view object.
        /// </summary>
        public override void Destroy()
        {
            subViewInit = false;
            base.Destroy();

            TrumpSkillTips.Instance.clear();

            Singleton<TrumpListView>.Instance.Clear();
            Singleton<TrumpOperationView>.Instance.Clear();
            Singleton<TrumpEquipView>.Instance.Clear();
            Singleton<TrumpUpView>.Instance.Clear();
        }

        /// <summary>
        /// Returns a vertical offset of -52 for ids 199 and 200, and 0 for any other id.
        /// </summary>
        public static int ModelDisplayYOffset(uint id)
        {
            if (id == 199 || id == 200)
            {
                return -52;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns a scale of 1 for ids 103 and 192, and 1.8 for any other id.
        /// </summary>
        public static float ModelDisplayScale(uint id)
        {
            if (id == 103 || id ==192)
            {
                return 1f;
            }
            else
            {
                return 1.8f;
            }
        }
		
    }
}

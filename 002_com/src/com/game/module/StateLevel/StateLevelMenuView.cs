/*
 * Tabbed container that hosts StateLevelView and GuardSpriteView as child panels of its own prefab
 * and switches between them with two toggles. Init binds each singleton view to its child object,
 * closes both, and records each in viewDic with its label and toggle. Opening goes through
 * OpenViewStateLevel or OpenViewGuard, which set currType for HandleAfterOpenView to show. Toggle
 * clicks call ChangeView, and the guard tab is refused unless its panel passes the open-level
 * check. Clear closes both child views and disposes the guard view.
 */
using System.Collections.Generic;
using com.game.module.test;
using com.game.module.GuardSprite;
using com.game.manager;
using Assets.Scripts.com.game.module.StateLevel;
using com.game.module.PrimordialSpirit;

namespace com.game.module.StateLevel
{
    public class StateLevelMenuView : BaseView<StateLevelMenuView>
    {
        public UIToggle ckb_stateLevel;
        public UIToggle ckb_guard;
        /// <summary>
        /// Child object under the guard tab, shown only while GuardSpriteMode.ShowTips is true.
        /// </summary>
        private UnityEngine.GameObject hhhd_guard;

        /// <summary>
        /// Filled in Init. Dictionary.Add throws on a duplicate key, so Init must not run twice on
        /// the same instance.
        /// </summary>
        private Dictionary<ViewTypeMenu, TabItem> viewDic = new Dictionary<ViewTypeMenu, TabItem>() { 
        };

        /// <summary>
        /// The tab to show on the next open. It keeps the enum's zero value until an Open method
        /// sets it.
        /// </summary>
        private ViewTypeMenu currType;

        /// <summary>
        /// The toggle that last became active through OnBtnChange. It is used to ignore repeated
        /// events and to restore the tab when the guard check fails.
        /// </summary>
        private UIToggle curr;
        private TabItem currView;
        public StateLevelMenuView() { }
        public override string url
        {
            get
            {
                return "UI/GuardSprite/StateLevelMenu.assetbundle";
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

        public override void CloseView()
        {
            base.CloseView();
        }

        protected override void Init()
        {
            ckb_stateLevel = FindInChild<UIToggle>("tab/ckb_stateLevel"); 
            ckb_guard = FindInChild<UIToggle>("tab/ckb_guard");
            hhhd_guard = FindChild("tab/ckb_guard/hhhd");
            hhhd_guard.SetActive(false);
            // Each singleton view is bound to this prefab's child before it is closed and
            // registered as a tab.
            Singleton<StateLevelView>.Instance.gameObject = FindChild("StateLevelView");
            Singleton<StateLevelView>.Instance.CloseView();
            Singleton<GuardSpriteView>.Instance.gameObject = FindChild("GuardSpriteView");
            Singleton<GuardSpriteView>.Instance.CloseView();
            viewDic.Add(ViewTypeMenu.StateLevelView, new TabItem(LanguageManager.GetWord("StateLevelMenuView_100"), ckb_stateLevel, Singleton<StateLevelView>.Instance));
            viewDic.Add(ViewTypeMenu.GuardView, new TabItem(LanguageManager.GetWord("StateLevelMenuView_200"), ckb_guard, Singleton<GuardSpriteView>.Instance));
            
            ckb_stateLevel.onStateChange = OnBtnChange;
            ckb_guard.onStateChange = OnBtnChange;
			// The guard tab is hidden unless GameConfig reports function 114 as open.
			ckb_guard.SetActive(GameConfig.isFuncOpen(114));
        }

        protected override void HandleAfterOpenView()
        {
            // Shows the tab chosen by the Open method; ChangeView returns early if that tab is
            // already showing.
            ChangeView(currType);
            UpdateGuardHhhd();
        }

        public void UpdateGuardHhhd()
        {
            hhhd_guard.SetActive(Singleton<GuardSpriteMode>.Instance.ShowTips);
        }

        protected override void HandleBeforeCloseView()
        {
        }

        private void OnBtnChange(bool state)
        {
            if (state)
            {
                // Both toggles share this handler, so UIToggle.current identifies which one fired.
                UIToggle nui = UIToggle.current;
                if (curr == nui)
                    return;
                if (nui == ckb_stateLevel)
                {
                    ChangeView(ViewTypeMenu.StateLevelView);
                }
                else if (nui == ckb_guard)
                {
                    if (OpenLevelLimitManager.CheckOpenState(Singleton<GuardSpriteView>.Instance.panelID, true))
                        ChangeView(ViewTypeMenu.GuardView);
                    else
                    {
                        // On refusal, curr still holds the previous toggle, which is switched back
                        // on and kept as the current tab.
                        curr.value = true;
                        return;
                    }
                }


                curr = nui;
            }

        }
        public void ChangeView(ViewTypeMenu type)
        {
            // Same tab: nothing to do. Otherwise the old child view closes before the new one
            // opens, and the new tab's toggle is set on so that the tab and the view agree.
            if (viewDic[type] == currView)
                return;
            if (currView != null)
            {
                currView.view.CloseView();
            }
            currView = viewDic[type];
            currView.view.OpenView();
            currView.tabBtn.value = true;
        }

        public void OpenViewStateLevel()
        {
            currType = ViewTypeMenu.StateLevelView;
            // currType is updated even when the menu is already open, but an open menu does not
            // switch tabs until its next opening.
            if (IsOpened)
                return;
            base.OpenView();
        }

        public void OpenViewGuard()
        {
            // Unlike OpenViewStateLevel, an already open menu keeps its currType, and a failed
            // open check leaves the menu closed.
            if (IsOpened)
                return;

            if (OpenLevelLimitManager.CheckOpenState(Singleton<GuardSpriteView>.Instance.panelID, true))
            {
                currType = ViewTypeMenu.GuardView;
                base.OpenView();
            }
        }

        public override void Clear()
        {
            // GuardSpriteView is closed and disposed, while StateLevelView is only closed.
            Singleton<GuardSpriteView>.Instance.CloseView();
            Singleton<GuardSpriteView>.Instance.Dispose();
            Singleton<StateLevelView>.Instance.CloseView();
            base.Clear();
        }

    }
}

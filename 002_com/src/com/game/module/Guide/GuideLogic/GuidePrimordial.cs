/*
 * Guides the player from the main screen's btnYuanshen button into the practice view's primordial
 * tab, then to the spirit view's upgrade and WanXianTai buttons, and into the climb-tower screens,
 * ending on the info view's fight button. Each step closes the current GuideView pointer, then
 * either marks the next widget directly or leaves a callback on the view that opens next. The tab
 * and both spirit-view buttons are chained synchronously. The climb-tower steps wait on
 * ClimbTowerMainView's updateCallback and ClimbTowerInfoView's open hook.
 */
using com.game.module.test;
using com.game.module.main;
using com.game.manager;
using UnityEngine;
using com.game.module.PrimordialSpirit;
using com.game.vo;
using Com.Game.Module.ClimbTower;

namespace com.game.module.Guide.GuideLogic
{
    public class GuidePrimordial : GuideBase
    {
        public GuidePrimordial() : base() { }

        public override void BeginGuide()
        {
            GuideOpenPrimordial();
        }

        private void GuideOpenPrimordial()
        {
            SetCurrentGuideButton(Singleton<MainBottomRightView>.Instance.btnYuanshen, new UIWidgetContainer.GuideDelegate(BeforeClickMainViewRoleButton));
            Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuidePrimordial_300"));
        }

        private void BeforeClickMainViewRoleButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            Singleton<PracticeMainView>.Instance.AfterOpenGuideDelegate = delegate()
            {
                // Waits 0.5 seconds after the practice view's hook fires before
                // AfterOpenPrimordialView reads the tab toggle.
                vp_Timer.In(0.5f,new vp_Timer.Callback(AfterOpenPrimordialView));
            };
        }

        private void AfterOpenPrimordialView()
        {
            // If the tab is already selected, the toggle prompt is skipped and the chain goes
            // straight to the upgrade button. Otherwise the toggle is marked and
            // AfterClickPrimordialButton continues the chain.
            if(!Singleton<PracticeMainView>.Instance.chkPrimordial.value)
            {
                SetCurrentGuideToggle(Singleton<PracticeMainView>.Instance.chkPrimordial,new EventDelegate.Callback(AfterClickPrimordialButton));
                Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuidePrimordial_400"));
            }
            else
            {
                AfterOpenPrimordialView1();
            }
        }

        private void AfterOpenPrimordialView1()
        {
            SetCurrentGuideButton(Singleton<PrimordialSpiritView>.Instance.btnUpgrade, new UIWidgetContainer.GuideDelegate(BeforeClickUpgradeButton));
            Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuidePrimordial_500"));
        }

        private void AfterClickPrimordialButton()
        {
            // Removed directly from onChange, without first checking the toggle's value, so any
            // change of the tab runs this step once.
            EventDelegate.Remove(Singleton<PracticeMainView>.Instance.chkPrimordial.onChange, new EventDelegate.Callback(AfterClickPrimordialButton));
            Singleton<GuideView>.Instance.CloseView();
            // Continues immediately to the upgrade button instead of waiting for an open hook on
            // the spirit view.
            AfterOpenPrimordialView1();
        }

        private void BeforeClickUpgradeButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            // Upgrade and WanXianTai are both on PrimordialSpiritView, so the next pointer opens
            // right after this one closes.
            SetCurrentGuideButton(Singleton<PrimordialSpiritView>.Instance.btnOpenWanXianTai,new UIWidgetContainer.GuideDelegate(BeforeClickWanxiantaiButton));
            Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform,LanguageManager.GetWord("GuidePrimordial_600"));
        }

        private void BeforeClickWanxiantaiButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            Singleton<ClimbTowerMainView>.Instance.updateCallback = ClimbTowerUpdateCallback;
        }

        private void ClimbTowerUpdateCallback()
        {
            // Highlights the tower's guide button with a UI effect at zero offset instead of a
            // pointer with a hint; AfterAdventureInfoView removes it with HideUIEffect.
            Singleton<GuideView>.Instance.ShowUIEffect(Singleton<ClimbTowerMainView>.Instance.guideButton.gameObject.transform,new Vector3(0,0,0));
            Singleton<ClimbTowerInfoView>.Instance.AfterOpenGuideDelegate = AfterAdventureInfoView;
        }

        private void AfterAdventureInfoView()
        {
               Singleton<GuideView>.Instance.HideUIEffect();
               SetCurrentGuideButton(Singleton<ClimbTowerInfoView>.Instance.btnOpenFight,new UIWidgetContainer.GuideDelegate(BeforeClickCloseButton));
               Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform,LanguageManager.GetWord("GuidePrimordial_900"));
        }

        private void BeforeClickCloseButton()
        {
            // Final step: only the pointer is closed, and nothing further is hooked.
            Singleton<GuideView>.Instance.CloseView();
        }
    }
}

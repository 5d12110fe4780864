/*
 * Leads the player from the main screen's btnYuanshen button into the practice view's power tab,
 * then to a xuemai entry, a hole, the power bag's collect button, a power star item and finally
 * the special reward. Each step closes the current GuideView pointer and then does one of two
 * things. It marks the next widget with SetCurrentGuideButton or SetCurrentGuideToggle and points
 * at CurrentGuideButton. Or it leaves a callback such as AfterOpenGuideDelegate or updateCallback
 * on the view expected to open next. The steps must run in order, because each one installs the
 * hook the next depends on. A null lookup such as GetGuideXuemai or GetGuideHole stops the chain
 * with no pointer shown.
 */
using com.game.module.test;
using com.game.module.main;
using com.game.manager;
using Assets.Scripts.com.game.module.Power;
using com.game.module.PrimordialSpirit;
using UnityEngine;
using com.game.module.PowerStar;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.Role.Equip;
namespace com.game.module.Guide.GuideLogic
{
    public class GuidePower : GuideBase
    {
        public GuidePower() : base() { }

        public override void BeginGuide()
        {
            SetCurrentGuideButton(Singleton<MainBottomRightView>.Instance.btnYuanshen, new UIWidgetContainer.GuideDelegate(BeforeClickMainViewRoleButton));
            Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideTianGong_100"));
        }

        private void BeforeClickMainViewRoleButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            // Installs a hook on the practice view that schedules AfterOpenPracticeView 0.3
            // seconds after the hook fires, so the toggle check runs once the view is up.
            Singleton<PracticeMainView>.Instance.AfterOpenGuideDelegate = delegate()
            {
                vp_Timer.In(0.3f,new vp_Timer.Callback(AfterOpenPracticeView));
            };
        }

        private void AfterOpenPracticeView()
        {
            // Power tab not selected yet: the power view's open hook is set first, then the toggle
            // is marked and pointed at. Tab already selected: the chain jumps straight to the
            // xuemai step.
            if(!Singleton<PracticeMainView>.Instance.chkPower.value)
            {
                Singleton<PowerView>.Instance.AfterOpenGuideDelegate = delegate()
                {
                    // Routed through the timer with zero delay rather than calling
                    // AfterOpenPowerView inline from the hook.
                    vp_Timer.In(0f, new vp_Timer.Callback(AfterOpenPowerView));
                };
                SetCurrentGuideToggle(Singleton<PracticeMainView>.Instance.chkPower,new EventDelegate.Callback(AfterClickPowerButton));
                Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideTianGong_200"));
            }
            else
            {
                AfterOpenPowerView();
            }
        }

        public void AfterClickPowerButton()
        {
            // Unregisters this callback from the toggle so later changes of the power tab don't
            // run it again; a new Callback for the same method is built to match the one added.
            RemoveToggleDelegate(Singleton<PracticeMainView>.Instance.chkPower,new EventDelegate.Callback(AfterClickPowerButton));
            Singleton<GuideView>.Instance.CloseView();
        }

        public void AfterOpenPowerView()
        {
            Button xuemai = Singleton<PowerView>.Instance.GetGuideXuemai();
            if (xuemai != null)
            {
                // Unlike most steps, this passes null as the second argument and the handler as
                // the third, so AfterClickXuemai is the next step.
                SetCurrentGuideButton(xuemai, null, new UIWidgetContainer.GuideDelegate(AfterClickXuemai));
                // Empty hint text shows the pointer without a message.
                Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform, string.Empty);
            }
        }

        private void AfterClickXuemai()
        {
            Singleton<GuideView>.Instance.CloseView();
            // If the hole lookup returns null, the guide ends here with the pointer already
            // closed.
            UIWidgetContainer button = Singleton<PowerView>.Instance.GetGuideHole();
            if (button != null)
            {
                SetCurrentGuideButton(button, new UIWidgetContainer.GuideDelegate(BeforeClickPowerButton));
                Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideTianGong_300"));
            }
        }

        private void BeforeClickPowerButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            // The power bag view's open hook resumes the chain at its collect button.
            Singleton<PowerBagView>.Instance.AfterOpenGuideDelegate = AfterOpenPowerBagView;
        }

        public void AfterOpenPowerBagView()
        {
            SetCurrentGuideButton(Singleton<PowerBagView>.Instance.btnGotoCollect, new UIWidgetContainer.GuideDelegate(BeforeClickCollectButton));
            Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform, string.Empty);
        }

        public void BeforeClickCollectButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            // PowerStarView's updateCallback, not an open hook, drives the next step.
            Singleton<PowerStarView>.Instance.updateCallback = AfterOpenPowerStarView;
        }

        public void AfterOpenPowerStarView()
        {
            UIWidgetContainer guideItem = Singleton<PowerStarView>.Instance.GetGuideItem();
            if (guideItem != null)
            {
                SetCurrentGuideButton(guideItem, new UIWidgetContainer.GuideDelegate(BeforeClickPowerStarButton));
                Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform, string.Empty);
            }
        }

        public void BeforeClickPowerStarButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            // Two hooks follow in sequence. The alert's open hook installs its updateCallback, and
            // only that second callback points at PowerStarView's special reward.
            Singleton<CommonNewItemsAlertView>.Instance.AfterOpenGuideDelegate = AfterOpenNewItemsView;
        }

        public void AfterOpenNewItemsView()
        {
            Singleton<CommonNewItemsAlertView>.Instance.updateCallback = AfterClickMask;
        }

        private void AfterClickMask()
        {
            SetCurrentGuideButton(Singleton<PowerStarView>.Instance.specialReward, new UIWidgetContainer.GuideDelegate(BeforeClickSpecialReward));
            Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform, string.Empty);
        }

        private void BeforeClickSpecialReward()
        {
            // Final step: closing the pointer ends this chain, and no further hook is installed.
            Singleton<GuideView>.Instance.CloseView();
        }
    }
}

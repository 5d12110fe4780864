/*
 * Guides the daily-goal flow: from the main bottom-right button into DailyGoalView, onto its daily
 * toggle, onto a reward button, and then to either a confirm button or the close button. Clicking
 * the entry button installs two callbacks on DailyGoalView, one for when it opens and one for
 * award guidance. Each callback is deferred by a vp_Timer delay. The award click in turn installs
 * GuideRewardCallback. Pointer texts come from the LanguageManager keys GuideDailyGoal_200 to
 * _600.
 */
using com.game.manager;
using com.game.module.DailyGoal;
using com.game.module.main;
using com.game.module.test;
using UnityEngine;
using Assets.Scripts.com.game.consts;

namespace com.game.module.Guide.GuideLogic
{
    // 每日目标
    public class GuideDailyGoal : GuideBase
    {
        public override void BeginGuide()
        {
            SetCurrentGuideButton(Singleton<MainBottomRightView>.Instance.btnMrfl, BeforeClickDenluButton);
            Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideDailyGoal_200"));
        }

        //登录界面点击之前
        public void BeforeClickDenluButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            // The 0.3 s and 0.1 s delays postpone each next pointer until after the view's
            // callback has returned, rather than showing it inside that callback.
            Singleton<DailyGoalView>.Instance.AfterOpenGuideDelegate = () =>
            {
                vp_Timer.In(0.3f, AfterOpenLoginAwardView);
            };
            Singleton<DailyGoalView>.Instance.GuideAwardCallback = () =>
            {
                vp_Timer.In(0.1f, GuideAwardCallback);
            };
        }

        //登录界面打开之后
        public void AfterOpenLoginAwardView()
        {
            // If the daily toggle is already on, no pointer is shown here. The flow then relies on
            // GuideAwardCallback for its next step.
            if (Singleton<DailyGoalView>.Instance.chkDaily.value == false)
            {
                SetCurrentGuideToggle(Singleton<DailyGoalView>.Instance.chkDaily, AfterClickSkillButton);
                Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideDailyGoal_300"));
            }
        }
        public void AfterClickSkillButton()
        {
            // This receives the same toggle and method that SetCurrentGuideToggle was given,
            // pairing the two calls before the guide view closes.
            RemoveToggleDelegate(Singleton<DailyGoalView>.Instance.chkDaily, AfterClickSkillButton);
            Singleton<GuideView>.Instance.CloseView();
        }

        //选中领奖按钮
        public void GuideAwardCallback()
        {
            if (Singleton<DailyGoalView>.Instance.guideButton != null)
            {
                SetCurrentGuideButton(Singleton<DailyGoalView>.Instance.guideButton, BeforeClickAcceptButton);
                Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideDailyGoal_400"));
            }
        }
        //点击领奖按钮之前
        void BeforeClickAcceptButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            Singleton<DailyGoalView>.Instance.GuideRewardCallback = AfterOpenRewardAwardView;
        }

        void AfterOpenRewardAwardView()
        {
            // guideButton is read again at this point. When it is null, the guide falls back to
            // pointing at btnClose instead of a confirm button.
            if (Singleton<DailyGoalView>.Instance.guideButton != null)
            {
                SetCurrentGuideButton(Singleton<DailyGoalView>.Instance.guideButton, BeforeClickOkButton);
                Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideDailyGoal_500"));
            }
            else
            {
                ClickCloseButton();
            }
        }

        //点击确认
        void BeforeClickOkButton()
        {
            Singleton<GuideView>.Instance.CloseView();
        }

        /// <summary>
        /// 点击关闭按钮
        /// </summary>
        void ClickCloseButton()
        {
            SetCurrentGuideButton(Singleton<DailyGoalView>.Instance.btnClose, BeforeClickCloseButton);
            Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideDailyGoal_600"));
        }
        void BeforeClickCloseButton()
        {
            Singleton<GuideView>.Instance.CloseView();
        }
    }
}

/*
 * Runs the daily-task variant of the daily-goal guide, with no main-view pointer. BeginGuide
 * installs the open and award callbacks on DailyGoalView and sets its bGuideGo flag, and only then
 * calls UIGuideConst.openByUIGuideID. The callbacks are set first so they are in place if the view
 * invokes them during that open call. The later steps point at the daily toggle and then at
 * guideButton, closing the guide view on each click.
 */
using com.game.manager;
using com.game.module.DailyGoal;
using com.game.module.main;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.Guide.GuideLogic
{
    /// <summary>
    /// 每日任务直接前往
    /// </summary>
    public class GuideDailyTaskGo : GuideBase
    {
        public override void BeginGuide()
        {
            Singleton<DailyGoalView>.Instance.AfterOpenGuideDelegate = () =>
            {
                vp_Timer.In(0.3f, AfterOpenLoginAwardView);
            };
            Singleton<DailyGoalView>.Instance.bGuideGo = true;
            Singleton<DailyGoalView>.Instance.GuideAwardCallback = () =>
            {
                vp_Timer.In(0.1f, GuideAwardCallback);
            };

            Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID(58);
        }

        public void AfterOpenLoginAwardView()
        {
            // An already-selected daily toggle skips the toggle pointer. The award step still runs
            // through GuideAwardCallback.
            if (Singleton<DailyGoalView>.Instance.chkDaily.value == false)
            {
                SetCurrentGuideToggle(Singleton<DailyGoalView>.Instance.chkDaily, AfterClickSkillButton);
                Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideDailyTaskGo_100"));
            }
        }
        public void AfterClickSkillButton()
        {
            RemoveToggleDelegate(Singleton<DailyGoalView>.Instance.chkDaily, AfterClickSkillButton);
            Singleton<GuideView>.Instance.CloseView();
        }

        //选中领奖按钮
        public void GuideAwardCallback()
        {
            if (Singleton<DailyGoalView>.Instance.guideButton != null)
            {
                SetCurrentGuideButton(Singleton<DailyGoalView>.Instance.guideButton, BeforeClickGoButton);
                Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideDailyTaskGo_200"));
            }
        }

        private void BeforeClickGoButton()
        {
            Singleton<GuideView>.Instance.CloseView();
        }
    }
}

/*
 * Walks the player from the main screen's btnFabao into the trump list, then onto its lingbaoGroup
 * toggle, and finally onto the button that the group's GuideAutoSelect exposes. Each step passes
 * the current control and the next step to GuideBase's SetCurrentGuideButton or
 * SetCurrentGuideToggle, then points GuideView at it with a localized hint. TrumpListView's
 * updateCallback and guideButton fields and lingBaoGroup.guideButton are shared with those views
 * and cleared here once used, so the steps only work in this order.
 */
using com.game.module.test;
using Com.Game.Module.Trump;
using UnityEngine;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideTrumpGroup : GuideBase
    {
        public override void BeginGuide()
        {
            GuideOpenTrump();
        }

        private void GuideOpenTrump()
        {
            SetCurrentGuideButton(Singleton<com.game.module.main.MainBottomRightView>.Instance.btnFabao, BeforeClickMainViewTrumpButton);
            Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform, com.game.manager.LanguageManager.GetWord("GuideTrumpEquip_200"));
        }

        private void BeforeClickMainViewTrumpButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            // Arms the list view so AfterOpenTrumpView runs when the view updates; that step
            // clears the callback again.
            Singleton<TrumpListView>.Instance.updateCallback = AfterOpenTrumpView;
        }

        private void AfterOpenTrumpView()
        {
            // Cleared first so later refreshes of the list do not rerun this step.
            Singleton<TrumpListView>.Instance.updateCallback = null;
            var btn = Singleton<TrumpListView>.Instance.btn_lingbaoGroup;
            // If the toggle is missing or already on, the guide stops here and nothing is pointed
            // at.
            if (btn != null
                && !btn.value)
            {
                SetCurrentGuideToggle(btn, BeforeClickToggle);
                Singleton<GuideView>.Instance.OpenLeftGuide(CurrentGuideButton.transform, com.game.manager.LanguageManager.GetWord("GuideTrumpGroup_100"));
                CurrentGuideButton = null;
                Singleton<TrumpListView>.Instance.guideButton = null;
            }
        }

        private void BeforeClickToggle()
        {
            var btn = Singleton<TrumpListView>.Instance.btn_lingbaoGroup;
            // Ignores calls while the toggle is off, so this step advances only once it is on; the
            // delegate stays registered until then.
            if (!btn.value)
            {
                return;
            }
            // Removed before moving on so later toggle changes do not repeat this step.
            RemoveToggleDelegate(btn, BeforeClickToggle);
            Singleton<GuideView>.Instance.CloseView();
            Singleton<TrumpListView>.Instance.lingBaoGroup.GuideAutoSelect();
            var guideButton = Singleton<TrumpListView>.Instance.lingBaoGroup.guideButton;
            // GuideAutoSelect is relied on to fill lingBaoGroup.guideButton; if it stays null, the
            // guide ends after the hint closes.
            if (guideButton != null)
            {
                SetCurrentGuideButton(guideButton, BeforeClickTrump);
                Singleton<GuideView>.Instance.OpenLeftGuide(CurrentGuideButton.transform, com.game.manager.LanguageManager.GetWord("GuideTrumpGroup_200"));
            }
        }

        private void BeforeClickTrump()
        {
            Singleton<TrumpListView>.Instance.lingBaoGroup.guideButton = null;
            Singleton<GuideView>.Instance.CloseView();
        }
    }
}

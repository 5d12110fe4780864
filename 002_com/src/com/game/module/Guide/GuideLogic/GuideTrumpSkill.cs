/*
 * Leads the player from the main screen's btnFabao into the trump list, then onto the item
 * TrumpListView.GetGuideButton returns, and then to GuideSkillButton on the info view's skillView.
 * A localized hint is shown at each step. Each click handler closes the current hint and arms the
 * next step: TrumpListView.updateCallback for the list, and TrumpInfoView.TweenPlayEndCallback for
 * the info view.
 */
using com.game.module.test;
using Com.Game.Module.Trump;
using UnityEngine;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideTrumpSkill : GuideBase
    {
        public override void BeginGuide()
        {
            GuideOpenTrump();
        }

        private void GuideOpenTrump()
        {
            SetCurrentGuideButton(Singleton<com.game.module.main.MainBottomRightView>.Instance.btnFabao, BeforeClickMainViewTrumpButton);
            Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, com.game.manager.LanguageManager.GetWord("GuideTrumpSkill_100"));
        }

        private void BeforeClickMainViewTrumpButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            Singleton<TrumpListView>.Instance.updateCallback = AfterOpenTrumpView;
        }

        private void AfterOpenTrumpView()
        {
            // The item comes from GetGuideButton and no list field is cleared afterwards; a null
            // result ends the guide with no hint.
            Button btn = Singleton<TrumpListView>.Instance.GetGuideButton();
            if (btn != null)
            {
                SetCurrentGuideButton(btn, BeforeClickTrumpItem);
                Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform, com.game.manager.LanguageManager.GetWord("GuideTrumpSkill_200"));
            }
        }

        private void BeforeClickTrumpItem()
        {
            Singleton<GuideView>.Instance.CloseView();
            Singleton<TrumpListView>.Instance.resetScrollViewPosition();
            // The skill step is triggered when the info view's tween ends, not after a timer
            // delay.
            Singleton<TrumpInfoView>.Instance.TweenPlayEndCallback = AfterOpenTrumpInfoView;
        }

        private void AfterOpenTrumpInfoView()
        {
            // The skill button's handler is BeforeClickCloseButton, which only closes the hint and
            // so ends the guide.
            SetCurrentGuideButton(Singleton<TrumpInfoView>.Instance.skillView.GuideSkillButton, BeforeClickCloseButton);
            Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, com.game.manager.LanguageManager.GetWord("GuideTrumpSkill_300"));
        }

        private void BeforeClickCerButton()
        {
            Singleton<GuideView>.Instance.CloseView();
        }

        private void BeforeClickCloseButton()
        {
            Singleton<GuideView>.Instance.CloseView();
        }



        
    }
}

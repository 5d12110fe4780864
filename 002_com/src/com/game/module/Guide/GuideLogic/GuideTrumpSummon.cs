/*
 * Points the player at a button inside TrumpChoiceView, using the same localized hint in both
 * cases: btnGuideFabao while the view has one, otherwise btnFight. Clicking btnGuideFabao closes
 * the hint and, 0.1 seconds later, reruns the same choice, so the guide keeps returning to
 * btnGuideFabao for as long as the view exposes it. Clicking btnFight closes the hint and ends the
 * guide. The guide does not start from the main screen; it reads TrumpChoiceView directly.
 */
using com.game.module.test;
using Com.Game.Module.Trump;
using UnityEngine;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideTrumpSummon : GuideBase
    {
        public override void BeginGuide()
        {
            BeforeClickTrumpItemButton();
        }

        private void SetGuideFabao()
        {
            SetCurrentGuideButton(Singleton<TrumpChoiceView>.Instance.btnGuideFabao, () =>
            {
                Singleton<GuideView>.Instance.CloseView();
                vp_Timer.In(0.1f, BeforeClickTrumpItemButton);
            });
            Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform,com.game.manager.LanguageManager.GetWord("GuideTrumpSummon_100"));
        }

        private void BeforeClickTrumpItemButton()
        {
            if (Singleton<TrumpChoiceView>.Instance.btnGuideFabao != null)
            {
                // If the view's gameObject is gone or the button is not active in the hierarchy,
                // nothing is shown and the chain stops, including when this is reached from the
                // timer retry.
                if (Singleton<TrumpChoiceView>.Instance.gameObject == null || !Singleton<TrumpChoiceView>.Instance.btnGuideFabao.gameObject.activeInHierarchy)
                {
                    return;
                }
                SetCurrentGuideButton(Singleton<TrumpChoiceView>.Instance.btnGuideFabao, () =>
            {
                Singleton<GuideView>.Instance.CloseView();
                // The recheck happens 0.1 seconds after the click handler runs, not inside it.
                vp_Timer.In(0.1f, BeforeClickTrumpItemButton);
            });
            }
            else
            {
                if (Singleton<TrumpChoiceView>.Instance.gameObject == null || !Singleton<TrumpChoiceView>.Instance.btnFight.gameObject.activeInHierarchy)
                {
                    return;
                }
                SetCurrentGuideButton(Singleton<TrumpChoiceView>.Instance.btnFight, BeforeClickFightButton);
            }

            // Reached only when one of the branches above has set the button; both early returns
            // skip the hint.
            Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform, com.game.manager.LanguageManager.GetWord("GuideTrumpSummon_200"));
        }

        private void AfterOpenEquipTips()
        {
            vp_Timer.In(0.5f, GuideEquipButton);
        }

        private void GuideEquipButton() {
            Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, com.game.manager.LanguageManager.GetWord("GuideTrumpSummon_300"));
        }

        private void BeforeClickFightButton()
        {
            Singleton<GuideView>.Instance.CloseView();
        }

        private void BeforeClickCloseButton() {
            Singleton<GuideView>.Instance.CloseView();
        }
    }
}

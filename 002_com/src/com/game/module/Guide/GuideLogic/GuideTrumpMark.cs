/*
 * Guides the player from the main screen's btnFabao into the trump list and onto the item
 * TrumpListView exposes as guideButton. It then moves to TrumpOperationView's mark toggle,
 * TrumpMarkView's summon button, and finally the hole button returned by GetGuideHole. Each hint
 * is shown with empty text. The steps are chained through callbacks: TrumpListView.updateCallback,
 * TrumpInfoView.AfterOpenGuideDelegate followed by a 0.1 second vp_Timer delay, and the click or
 * toggle handlers passed to SetCurrentGuideButton and SetCurrentGuideToggle.
 */
using com.game.module.test;
using Com.Game.Module.Trump;
using UnityEngine;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideTrumpMark : GuideBase
    {
        public override void BeginGuide()
        {
            GuideOpenTrump();
        }

        private void GuideOpenTrump()
        {
            SetCurrentGuideButton(Singleton<com.game.module.main.MainBottomRightView>.Instance.btnFabao, BeforeClickMainViewTrumpButton);
            Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, string.Empty);
        }

        private void BeforeClickMainViewTrumpButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            // The list view calls this when it updates; the guide cannot continue until it does.
            Singleton<TrumpListView>.Instance.updateCallback = AfterOpenTrumpView;
        }

        private void AfterOpenTrumpView()
        {
            var btn = Singleton<TrumpListView>.Instance.guideButton;
            // guideButton is consumed: it is nulled after use, so a later call finds null and does
            // nothing.
            if (btn != null)
            {
                SetCurrentGuideButton(btn, BeforeClickTrumpItem);
                Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform, string.Empty);
                Singleton<TrumpListView>.Instance.guideButton = null;
            }
        }

        private void BeforeClickTrumpItem()
        {
            Singleton<GuideView>.Instance.CloseView();
            Singleton<TrumpListView>.Instance.resetScrollViewPosition();
            // The next step runs 0.1 seconds after the info view reports it has opened, not at the
            // moment of that report.
            Singleton<TrumpInfoView>.Instance.AfterOpenGuideDelegate = delegate { vp_Timer.In(0.1f, AfterOpenTrumpInfoView); };
        }

        private void AfterOpenTrumpInfoView()
        {

            // If mark is already selected, the toggle step is skipped and the guide goes straight
            // to the summon button.
            if (!Singleton<TrumpOperationView>.Instance.tog_mark.value)
            {
                SetCurrentGuideToggle(Singleton<TrumpOperationView>.Instance.tog_mark, AfterOpenMarkView);
                Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform, string.Empty);
            }
            else
            {
                AfterOpenMarkView1();
            }
        }

        private void AfterOpenMarkView()
        {
            // Returns while the toggle is off; the delegate stays registered until the toggle is
            // on.
            if (!Singleton<TrumpOperationView>.Instance.tog_mark.value)
            {
                return;
            }
            // Removed before continuing so the summon step is not set up more than once.
            RemoveToggleDelegate(Singleton<TrumpOperationView>.Instance.tog_mark, AfterOpenMarkView);
            Singleton<GuideView>.Instance.CloseView();
            AfterOpenMarkView1();
        }

        private void AfterOpenMarkView1()
        {
            SetCurrentGuideButton(Singleton<TrumpMarkView>.Instance.btnSummon, AfterClickSummon);
            Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform, string.Empty);
        }

        private void AfterClickSummon()
        {
            Singleton<GuideView>.Instance.CloseView();
            // GetGuideHole may return null, in which case the guide ends once the summon hint has
            // closed.
            var btn = Singleton<TrumpMarkView>.Instance.GetGuideHole();
            if (btn != null)
            {
                SetCurrentGuideButton(btn, BeforeClickHoleButton);
                Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform, string.Empty);
            }
        }

        private void BeforeClickHoleButton()
        {
            Singleton<GuideView>.Instance.CloseView();
        }



    }
}

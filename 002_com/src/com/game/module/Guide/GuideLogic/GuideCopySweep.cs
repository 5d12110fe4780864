/*
 * Leads a sweep tutorial with three pointers: the guide button on NeedLevelUpPanel, a three-star
 * button in CopyPointView, then the first fast-fight button in CopyDetailView. The steps are
 * chained through view callbacks, first CopyPointView's updateCallback and then CopyDetailView's
 * AfterOpenGuideDelegate. Each pointer therefore appears only when the matching view calls back,
 * and every pointer uses an empty text.
 */
using Com.Game.Module.Copy;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideCopySweep : GuideBase
    {
        // 扫荡
        public override void BeginGuide()
        {
            SetCurrentGuideButton(com.game.module.test.Singleton<com.game.module.Task.NeedLevelUpPanel>.Instance.guideBtn, OnClickStep1);
            com.game.module.test.Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform, string.Empty);
        }

        void OnClickStep1()
        {
            com.game.module.test.Singleton<GuideView>.Instance.CloseView();
            com.game.module.test.Singleton<CopyPointView>.Instance.updateCallback = OnStep2;
        }

        void OnStep2()
        {
            var btn = com.game.module.test.Singleton<CopyPointView>.Instance.GuideThreeStarBtn;
            // A null three-star button ends this call with no pointer. The callback stays
            // assigned, so a later updateCallback call can still show it.
            if (btn == null)
            {
                return;
            }
            SetCurrentGuideButton(btn, OnStep3);
            com.game.module.test.Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform, string.Empty);
        }

        void OnStep3()
        {
            com.game.module.test.Singleton<GuideView>.Instance.CloseView();
            com.game.module.test.Singleton<CopyDetailView>.Instance.AfterOpenGuideDelegate = OnStep4;
        }

        void OnStep4()
        {
            var btn = com.game.module.test.Singleton<CopyDetailView>.Instance.btn_fast_fight1;
            // When the fast-fight button is not enabled, no pointer is shown for it and the guide
            // view stays closed.
            if (!btn.isEnabled)
            {
                return;
            }
            SetCurrentGuideButton(btn, OnEnd);
            com.game.module.test.Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform, string.Empty);
        }

        void OnEnd()
        {
            com.game.module.test.Singleton<GuideView>.Instance.CloseView();
            
        }

    }

}

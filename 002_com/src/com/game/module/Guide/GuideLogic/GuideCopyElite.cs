/*
 * Guides the player from the copy button in the main top-right view to the elite tab of
 * CopyPointView, and then to a guide button in that view. Each click closes the guide view and
 * hands the next step to CopyPointView through its updateCallback field, so the flow moves on only
 * when that view calls back. The same field is assigned twice: first to show the elite-tab
 * pointer, then to look for guideButton.
 */
using com.game.manager;
using com.game.module.main;
using com.game.module.test;
using Com.Game.Module.Copy;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideCopyElite : GuideBase
    {
        public override void BeginGuide()
        {
            GuideOpenCopy();
        }

        void GuideOpenCopy()
        {
            SetCurrentGuideButton(Singleton<MainTopRightView>.Instance.btnCopy, BeforeClickMainViewCopyButton);
            Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideCopyElite_100"));
        }

        void BeforeClickMainViewCopyButton()
        {
            Singleton<GuideView>.Instance.CloseView();

            // This is assigned inside the click handler, so the elite-tab pointer is shown only
            // once CopyPointView invokes updateCallback.
            Singleton<CopyPointView>.Instance.updateCallback = AfterOpenCopyPointView;
        }

        void AfterOpenCopyPointView()
        {
            SetCurrentGuideButton(Singleton<CopyPointView>.Instance.ckb_JY, BeforeClickElite); //精英副本点击之前
            Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideCopyElite_200"));
        }

        void BeforeClickElite()
        {
            Singleton<GuideView>.Instance.CloseView();
            Singleton<CopyPointView>.Instance.updateCallback = UpdateCopyPoint;
        }

        void UpdateCopyPoint()
        {
            // While guideButton is null, the step does nothing. Nothing here clears
            // updateCallback, so a later call can try again.
            if (Singleton<CopyPointView>.Instance.guideButton != null)
            {
                SetCurrentGuideButton(Singleton<CopyPointView>.Instance.guideButton, BeforeClickGuide);
                Singleton<GuideView>.Instance.OpenLeftGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideCopyElite_300"));
            }
        }

        void BeforeClickGuide()
        {
            Singleton<GuideView>.Instance.CloseView();
        }
    }
}

/*
 * Points a downward hint at btn_box1 in the copy point view and closes the hint when that step
 * runs.
 */
using Com.Game.Module.Copy;
using com.game.manager;
using com.game.module.test;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideCopyAllStar:GuideBase
    {
        public GuideCopyAllStar()
        {
        }
        
        public override void BeginGuide()
        {
            SetCurrentGuideButton(Singleton<CopyPointView>.Instance.btn_box1, BeforeClickCopyPointButton);
            Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideCopyAllStar_200"));
        }

        /// <summary>
        /// Closing the hint is all this step does; no later view is armed from here.
        /// </summary>
        void BeforeClickCopyPointButton()
        {
            Singleton<GuideView>.Instance.CloseView();
        }

        void AfterOpenDetail()
        {
            SetCurrentGuideButton(Singleton<CopyPointView>.Instance.btnOk, BeforeClickEnterCopyButton);
            Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideCopyAllStar_300"));
        }

        void BeforeClickEnterCopyButton()
        {
            Singleton<GuideView>.Instance.CloseView();
        }
    }
}

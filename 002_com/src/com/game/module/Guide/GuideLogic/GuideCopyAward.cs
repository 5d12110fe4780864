/*
 * Walks the player through the card buttons of CopyAwardView one at a time and then points at its
 * OK button. CheckShowButton reads curGuideIndex from that view and highlights the card at that
 * index. Each card click closes the guide and checks again after a short timer. The loop ends only
 * when the index has moved beyond curGuideMax.
 */
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Copy;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideCopyAward : GuideBase
    {
        public override void BeginGuide()
        {
            CheckShowButton();
        }

        void CheckShowButton()
        {
            //判断有没有被打开
            int currentOpenIndex = Singleton<CopyAwardView>.Instance.curGuideIndex;
            // The test is greater-than, not greater-or-equal. With a curGuideMax of 2, indexes 0,
            // 1 and 2 each show a card, and only 3 switches to the OK button.
            if (currentOpenIndex > Singleton<CopyAwardView>.Instance.curGuideMax)
            {
                ShowCloseButton();
                return;
            }

            //显示第一个箱子位置
            Singleton<GuideView>.Instance.CloseView();
            SetCurrentGuideButton(Singleton<CopyAwardView>.Instance.cardButtons[currentOpenIndex], BeforeClickCardButton);
            Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideCopyAward_100"));
        }

        void BeforeClickCardButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            // The check runs again after 0.1 seconds rather than at once. If curGuideIndex has not
            // moved by then, the same card is pointed at again.
            vp_Timer.In(0.1f, CheckShowButton);
        }


        void ShowCloseButton()
        {
            Singleton<GuideView>.Instance.CloseView();

            SetCurrentGuideButton(Singleton<CopyAwardView>.Instance.btn_ok, BeforeClickCloseButton);
            Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideCopyAward_200"));
        }

        void BeforeClickCloseButton()
        {
            Singleton<GuideView>.Instance.CloseView();
        }
    }
}

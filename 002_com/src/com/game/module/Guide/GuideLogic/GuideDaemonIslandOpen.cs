/*
 * Shows guide pointers for the daemon island entry, with localized texts keyed
 * GuideDaemonIslandOpen_100 and _200. BeginGuide opens a right-side pointer on the current guide
 * button. The other methods either close the guide view or open a left-side pointer on that same
 * button.
 */
using com.game.manager;
using com.game.module.main;
using com.game.module.test;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideDaemonIslandOpen : GuideBase
    {
        public override void BeginGuide()
        {
            Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideDaemonIslandOpen_100"));
        }

        void BeforeClickMainViewActiveButton()
        {
            Singleton<GuideView>.Instance.CloseView();
        }

        void AfterOpenActivityView()
        {
        }

        void GuideClickActiveDaemonIslandButton()
        {
            Singleton<GuideView>.Instance.OpenLeftGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideDaemonIslandOpen_200"));
        }

        void BeforeClickActiveDaemonIslandButton()
        {
            Singleton<GuideView>.Instance.CloseView();
        }
    }
}

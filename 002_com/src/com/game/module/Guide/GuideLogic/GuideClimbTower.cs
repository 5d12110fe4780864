/*
 * Guides the player from btnLilian into the activity list, then to its "wxt" entry, then to the
 * climb tower main view's guide button, and finally to the tower info view's btnOpenFight. Each
 * hop closes the current hint and arms a callback on the next view.
 */
using com.game.manager;
using com.game.module.main;
using com.game.module.test;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideClimbTower:GuideBase
    {
        public GuideClimbTower()
        {
        }
        
        public override void BeginGuide()
        {
            SetCurrentGuideButton(Singleton<MainTopRightView>.Instance.btnLilian, BeforeClickMainViewRoleButton);
            Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideClimbTower_100"));
        }

        void BeforeClickMainViewRoleButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            Singleton<MainActivityListView>.Instance.AfterOpenGuideDelegate = delegate()
            {
                // Waits 0.3 seconds after the list reports that it opened before looking for the
                // entry.
                vp_Timer.In(0.3f, AfterOpenRoleView);
            };
        }

        void AfterOpenRoleView()
        {
            Button just = Singleton<MainActivityListView>.Instance.GetGuideButton("wxt");
            // If the list has no "wxt" button, the guide stops here without showing another hint.
            if (just != null)
            {
                SetCurrentGuideButton(just, BeforeClickActiveArenaButton);
                Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideClimbTower_200"));
            }
        }

        void BeforeClickActiveArenaButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            Singleton<Com.Game.Module.ClimbTower.ClimbTowerMainView>.Instance.updateCallback = new EventDelegate.Callback(ClimbTowerUpdateCallback);
        }

        void ClimbTowerUpdateCallback()
        {
            // The callback passed here closes this hint and moves on to the info view's start
            // button.
            SetCurrentGuideButton(Singleton<Com.Game.Module.ClimbTower.ClimbTowerMainView>.Instance.guideButton, AfterAdventureInfoView);
            Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideClimbTower_300"));
        }

        void AfterAdventureInfoView()
        {
            Singleton<GuideView>.Instance.CloseView();
            SetCurrentGuideButton(Singleton<Com.Game.Module.ClimbTower.ClimbTowerInfoView>.Instance.btnOpenFight, BeforeClickKaishiButton);
            Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideClimbTower_400"));
        }

        void BeforeClickKaishiButton()
        {
            Singleton<GuideView>.Instance.CloseView();
        }
    }
}

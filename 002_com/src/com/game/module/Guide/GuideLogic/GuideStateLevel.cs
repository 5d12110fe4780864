/*
 * Guides the player through the state-level screen. It first points at the top-left btnJingjie
 * button, then points at the view's reward button once StateLevelView calls its updateCallback.
 * Each step registers the next handler with SetCurrentGuideButton or a view callback, and the
 * click handlers close the current GuideView hint.
 */
using com.game.manager;
using com.game.vo;
using com.game.module.test;
using Com.Game.Module.Role.Equip;
using com.game.module.main;
using Assets.Scripts.com.game.module.StateLevel;
using UnityEngine;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideStateLevel : GuideBase
    {
        public GuideStateLevel() : base()
        { }

        public override void BeginGuide()
        {
            GuideOpenPrimordial();
        }

        private void GuideOpenPrimordial()
        {
            // Registers BeforeClickMainViewRoleButton as the handler for the highlighted
            // btnJingjie.
            SetCurrentGuideButton(Singleton<global::com.game.module.main.MainTopLeftView>.Instance.btnJingjie, BeforeClickMainViewRoleButton);
            Singleton<GuideView>.Instance.OpenFlyButtonGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideStateLevel_100"), true);
        }

        private void BeforeClickMainViewRoleButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            // Hooks updateCallback so the reward step runs when StateLevelView reports an update.
            Singleton<global::Assets.Scripts.com.game.module.StateLevel.StateLevelView>.Instance.updateCallback = AfterOpenStateLevelView;
        }

        private void AfterOpenStateLevelView()
        {
            Singleton<GuideView>.Instance.CloseView();
            Button getReward = Singleton<global::Assets.Scripts.com.game.module.StateLevel.StateLevelView>.Instance.GetGuideReward();
            // GetGuideReward can return null, and then the guide ends without showing another
            // hint.
            if (getReward != null)
            {
                SetCurrentGuideButton(getReward, BeforeClickRewardButton);
                Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideStateLevel_300"));
            }
        }

        private void BeforeClickRewardButton()
        {
            Singleton<GuideView>.Instance.CloseView();
        }

        private void AfterOpenStateLevelUpView()
        {
        }


        private void BeforeClickOkButton()
        {
            Singleton<GuideView>.Instance.CloseView();
        }

        private void BeforeClickCloseButton()
        {
            Singleton<GuideView>.Instance.CloseView();
        }
    }
}

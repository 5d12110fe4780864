/*
 * Guides the player from the main screen's VIP button into VIPView and then onto its btnGet, with
 * a localized hint at each step. The first click closes the hint and sets VIPView.updateCallback,
 * so the second step runs when that view updates. Clicking btnGet closes the last hint.
 */
using Assets.Scripts.com.game.module.VIP;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideVipReward : GuideBase
    {
        public override void BeginGuide()
        {
            GuideOpenVip();
        }

        private void GuideOpenVip()
        {
            SetCurrentGuideButton(Singleton<com.game.module.main.MainTopLeftView>.Instance.btn_vip, BeforeClickMainViewVipButton);
            Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform, com.game.manager.LanguageManager.GetWord("GuideVipReward_100"));
        }

        private void BeforeClickMainViewVipButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            // The btnGet step depends on VIPView calling this callback; until it does, no second
            // hint is shown.
            Singleton<VIPView>.Instance.updateCallback = AfterOpenVipView;
        }

        private void AfterOpenVipView()
        {
			SetCurrentGuideButton(Singleton<VIPView>.Instance.btnGet, BeforeClickGetItem);
			Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, com.game.manager.LanguageManager.GetWord("GuideVipReward_200"));
        }

        private void BeforeClickGetItem()
        {
            Singleton<GuideView>.Instance.CloseView();
        }

       
    }
}

/*
 * Shows one upward hint with localized text on whatever CurrentGuideButton holds when BeginGuide
 * runs, so that value must already be set; the other two methods are not referenced within this
 * class.
 */
using com.game.module.main;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideWorldBossOpen : GuideBase
    {
        public override void BeginGuide()
        {
            Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform, com.game.manager.LanguageManager.GetWord("GuideWorldBossOpen_100"));
        }

        private void BeforeClickMainViewActiveButton()
        {
            Singleton<GuideView>.Instance.CloseView();
        }

        private void AfterOpenActivityView()
        {
        }
    }
}

/*
 * Points a right-side hint at the battle view's HalfEntrustBtn, turning GuideModel objects off
 * meanwhile and back on when that button's step runs.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideAutoFight:GuideBase
    {
        public GuideAutoFight()
        {
        }

        public override void BeginGuide()
        {
            Singleton<GuideModel>.Instance.SetObjectActive(false);
            SetCurrentGuideButton(Singleton<com.game.module.battle.BattleView>.Instance.HalfEntrustBtn, BeforeClickAutoFightButton);
            Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideAutoFight_100"));
        }

        void BeforeClickAutoFightButton()
        {
            // Restores what BeginGuide turned off, then closes the hint.
            Singleton<GuideModel>.Instance.SetObjectActive(true);
            Singleton<GuideView>.Instance.CloseView();
        }
    }
}

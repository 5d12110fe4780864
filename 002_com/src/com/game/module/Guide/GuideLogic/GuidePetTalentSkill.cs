/*
 * Walks the player through pressing the battle skill bar's trump button. It runs only while that
 * button's view is active. It hides guide objects through GuideModel and points a right-side
 * GuideView pointer at the button with a localized hint. The button's guide delegate then restores
 * those objects and closes the pointer.
 */
using com.game.module.test;
using com.game.module.battle;
using com.game.manager;
using UnityEngine;
namespace com.game.module.Guide.GuideLogic
{
    public class GuidePetTalentSkill : GuideBase
    {
        public GuidePetTalentSkill() : base() { }

        public override void BeginGuide()
        {
            // A hidden trump button means the guide does nothing: no objects are hidden and no
            // pointer opens.
            if(!Singleton<BattleView>.Instance.skillView.btnSkillTrump.view.activeSelf)
            {
                return;
            }
            Singleton<GuideModel>.Instance.SetObjectActive(false);
            SetCurrentGuideButton(Singleton<BattleView>.Instance.skillView.btnSkillTrump.btn,new UIWidgetContainer.GuideDelegate(BeforeClickTrumpTalentButton));
            Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuidePetTalentSkill_100"));
        }

        private void BeforeClickTrumpTalentButton()
        {
            Singleton<GuideModel>.Instance.SetObjectActive(true);
            Singleton<GuideView>.Instance.CloseView();
        }
    }
}

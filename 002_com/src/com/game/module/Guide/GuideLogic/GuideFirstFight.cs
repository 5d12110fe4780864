/*
 * Shows the first battle hint. When the current guide type is GuideType.eFight, it points at the
 * BattleView joystick; otherwise it points at the skill button in skillView._currentGuideSkillBtn.
 * GuideModel's objects are switched off when the hint opens and switched back on when the skill
 * button is clicked.
 */
using com.game.module.battle;
using com.game.module.test;
using com.game.manager;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideFirstFight : GuideBase
    {
        public GuideFirstFight()
        {

        }

        public override void BeginGuide()
        {
            Singleton<GuideModel>.Instance.SetObjectActive(false);
            if (GuideManager.Instance.CurrentGuideType == (int)GuideType.GuideFirstFight1)
            {
                // No callback is passed here, so only the skill-button branch restores
                // GuideModel's objects and closes the bubble.
                SetCurrentGuideButton(Singleton<BattleView>.Instance.btnJoystick);
                Singleton<GuideView>.Instance.OpenLeftGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideFirstFight_100"));
            }
            else
            {
                SetCurrentGuideButton(Singleton<BattleView>.Instance.skillView._currentGuideSkillBtn.GetComponent<Button>(), BeforeClickMainViewRoleButton);
                Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideFirstFight_200"));
            }
        }

        private void BeforeClickMainViewRoleButton()
        {
            // Reverses the SetObjectActive(false) made when the guide began.
            Singleton<GuideModel>.Instance.SetObjectActive(true);
            Singleton<GuideView>.Instance.CloseView();
        }
    }
}

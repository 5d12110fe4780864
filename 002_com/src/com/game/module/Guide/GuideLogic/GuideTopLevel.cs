/*
 * Points at btn_head, then, 0.5 seconds after EquipList reports it opened, points at its
 * btn_topLevel. The final click only closes the hint.
 */
using com.game.manager;
using com.game.vo;
using com.game.module.test;
using Com.Game.Module.Role.Equip;
using com.game.module.main;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideTopLevel : GuideBase
    {
        public GuideTopLevel() : base()
        { }

        public override void BeginGuide()
        {
            SetCurrentGuideButton(Singleton<global::com.game.module.main.MainTopLeftView>.Instance.btn_head, BeforeClickMainViewRoleButton);
            Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideSkillLearn_100"));
        }

        private void BeforeClickMainViewRoleButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            Singleton<global::Com.Game.Module.Role.Equip.EquipList>.Instance.AfterOpenGuideDelegate = () => { 
                // A 0.5-second delay after EquipList opens before the btn_topLevel hint is placed.
                vp_Timer.In(0.5f,AfterOpenRoleView);
            };
        }

        private void AfterOpenRoleView()
        {
            // Clears the delegate so later openings of EquipList do not rerun this step.
            Singleton<global::Com.Game.Module.Role.Equip.EquipList>.Instance.AfterOpenGuideDelegate = null;
            SetCurrentGuideButton(Singleton<global::Com.Game.Module.Role.Equip.EquipList>.Instance.btn_topLevel, OnTopLevelClick);
            Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideTopLevel_100"));
        }

        private void OnTopLevelClick()
        {
            Singleton<GuideView>.Instance.CloseView();
        }
	}

}

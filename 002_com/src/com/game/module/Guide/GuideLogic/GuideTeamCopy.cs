/*
 * Guides the player from the top-right btnLilian button into ExperienceView and on to the entry
 * whose id is 62. Once that view reports it opened, a 0.1-second vp_Timer delay runs before the
 * items are scanned. The matching item is centred, and its btnUc becomes the next highlighted
 * button, whose click only closes the hint.
 */
using com.game.manager;
using com.game.vo;
using com.game.module.test;
using Com.Game.Module.Role.Equip;
using com.game.module.main;
using Com.Game.Module.Role;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideTeamCopy : GuideBase
    {
        public GuideTeamCopy() : base()
        { }

        public override void BeginGuide() 
        {
            SetCurrentGuideButton(global::com.game.module.test.Singleton<global::com.game.module.main.MainTopRightView>.Instance.btnLilian, BeforeClickMainViewRoleButton);
            Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideTeamCopy_100"));
        }

        private void BeforeClickMainViewRoleButton()
        {
            Singleton<GuideView>.Instance.CloseView();

            // The delegate is set after the click, so the item scan waits until ExperienceView has
            // opened, plus 0.1 seconds.
            Singleton<ExperienceView>.Instance.AfterOpenGuideDelegate = ()=>{
                vp_Timer.In(0.1f, AfterExperienceView);
            };
        }

        private void AfterExperienceView()
        {
            ShowTeamcopyGuide();
        }
        

        private void AfterClickToggle()
        {
            RemoveToggleDelegate(Singleton<ExperienceView>.Instance.togXSHD, AfterClickToggle);
            Singleton<GuideView>.Instance.CloseView();
            ShowTeamcopyGuide();
        }

        private void ShowTeamcopyGuide()
        {
            // Linear scan over items. If none has id 62, no further hint appears.
            for (int i = 0; i < Singleton<ExperienceView>.Instance.items.Count; ++i)
            {
                if (Singleton<ExperienceView>.Instance.items[i].id == 62)
                {
                    // The highlight is set in CenterOnItem's callback, after the item is scrolled
                    // into place. The break leaves i at the match, so the callback reads the right
                    // item.
                    Singleton<ExperienceView>.Instance.CenterOnItem(Singleton<ExperienceView>.Instance.items[i], delegate()
                    {
                        SetCurrentGuideButton(Singleton<ExperienceView>.Instance.items[i].btnUc, BeforeClickActiveArenaButton);
                        Singleton<GuideView>.Instance.OpenLeftGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideTeamCopy_200")); 
                    });
                    break;
                }
            }
            
            
        }

        private void BeforeClickActiveArenaButton()
        {
            Singleton<GuideView>.Instance.CloseView();
        }

    }
}

/*
 * Leads the player from the main screen's btnLilian into the experience list, centres the entry
 * whose id is 20 and highlights its button. It then waits for the adventure main view to update
 * and the adventure info view to open, and finally points at its _btn_ks start button. Each step
 * closes the current hint and registers a delegate on the next view, so progress depends on those
 * views calling back.
 */
using Com.Game.Module.Adventure;
using com.game.manager;
using com.game.module.main;
using com.game.module.test;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideAdventure:GuideBase
    {
        public GuideAdventure()
        {
        }
        
        public override void BeginGuide()
        {
            SetCurrentGuideButton(Singleton<MainTopRightView>.Instance.btnLilian, BeforeClickMainViewRoleButton);
            Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideAdventure_100"));
        }

        void BeforeClickMainViewRoleButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            // The hint continues only after the experience view reports that it opened, plus a 0.1
            // second timer.
            Singleton<ExperienceView>.Instance.AfterOpenGuideDelegate = delegate()
            {
                vp_Timer.In(0.1f, AfterExperienceView);
            };
        }

        void AfterExperienceView()
        {
            for (int i = 0; i < Singleton<ExperienceView>.Instance.items.Count; i++)
            {
                if (Singleton<ExperienceView>.Instance.items[i].id == 20)
                {
                    // The break keeps i on the matching index, which the centring callback reads
                    // later.
                    Singleton<ExperienceView>.Instance.CenterOnItem(Singleton<ExperienceView>.Instance.items[i], delegate()
                    {
                        SetCurrentGuideButton(Singleton<ExperienceView>.Instance.items[i].btnUc, BeforeClickActiveArenaButton);
                        Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideAdventure_200"));
                    });
                    break;
                }   
            }
        }

        void BeforeClickAdventureCenter()
        {
            Singleton<GuideView>.Instance.CloseView();
            Singleton<ExperienceView>.Instance.updateCallback = () => AfterExperienceView();
        }

        void BeforeClickActiveArenaButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            Singleton<AdventureMainView>.Instance.UpdateCallback = AdventureUpdateCallback;
        }

        /// <summary>
        /// The info view is hooked only once the adventure main view has updated.
        /// </summary>
        void AdventureUpdateCallback()
        {
            Singleton<AdventureInfoView>.Instance.AfterOpenGuideDelegate = AfterAdventureInfoView;
        }

        void AfterAdventureInfoView()
        {
            SetCurrentGuideButton(Singleton<AdventureInfoView>.Instance._btn_ks, BeforeClickKaishiButton);
            Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideAdventure_300"));
        }

        void BeforeClickKaishiButton()
        {
            Singleton<GuideView>.Instance.CloseView();
        }
    }
}

/*
 * Guides the player from the main screen's btnLilian into ExperienceView and then onto the btnUc
 * of the item whose id is 108, using the GuideAdventure_200 text.
 * ExperienceView.AfterOpenGuideDelegate starts the second step 0.1 seconds after the view reports
 * it has opened.
 */
using com.game.module.main;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideZiFu : GuideBase
    {
        public override void BeginGuide()
        {
            GuideOpenExperienceView();
        }

        private void GuideOpenExperienceView()
        {
            SetCurrentGuideButton(Singleton<MainTopRightView>.Instance.btnLilian, BeforeClickMainViewVipButton);
            Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, string.Empty);
        }

        private void BeforeClickMainViewVipButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            Singleton<ExperienceView>.Instance.AfterOpenGuideDelegate = delegate { vp_Timer.In(0.1f, AfterExperienceView); }
            ;
        }

        private void AfterExperienceView()
        {
			for(int i = 0; i < Singleton<ExperienceView>.Instance.items.Count; i++)
			{
				// Only the first item with id 108 is used; if none matches, no hint is shown and
				// the guide ends.
				if (Singleton<ExperienceView>.Instance.items[i].id == 108)
				{
					SetCurrentGuideButton(Singleton<ExperienceView>.Instance.items[i].btnUc, BeforeClickExperice);
					Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform, com.game.manager.LanguageManager.GetWord("GuideAdventure_200"));
					break;
				}
			}
        }

		private void BeforeClickExperice()
        {
            Singleton<GuideView>.Instance.CloseView();
        }

      
    }
}

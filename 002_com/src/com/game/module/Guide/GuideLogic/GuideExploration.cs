/*
 * Leads from the top-right btnLilian button into ExperienceView, then to the entry whose id is
 * BtnID.eExploration, then to ExplorationView's guideButton. Before highlighting btnLilian, the
 * code marks it open with UpdateButtonOpenStatus. Each click handler closes the bubble and stores
 * the next step in a callback on the view about to open. That callback is AfterOpenGuideDelegate
 * for ExperienceView and updateCallback for ExplorationView.
 */
using com.game.manager;
using Com.Game.Module.Exploration;
using com.game.module.test;
using com.game.module.main;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideExploration : GuideBase
    {
        public GuideExploration()
        {

        }

        public override void BeginGuide()
        {
            GuideOpenExperienceView();
        }

        // Open游历界面
        void GuideOpenExperienceView()
        {
            Singleton<MainTopRightView>.Instance.UpdateButtonOpenStatus(true, Singleton<MainTopRightView>.Instance.btnLilian);
            SetCurrentGuideButton(Singleton<MainTopRightView>.Instance.btnLilian, BeforeClickMainViewVipButton);
            Singleton<GuideView>.Instance.OpenFlyButtonGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideExploration_100"), true);
        }

        private void BeforeClickMainViewVipButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            // AfterExperienceView runs 0.1 seconds after ExperienceView calls the delegate, not
            // inside that call, so the items list is read after that delay.
            Singleton<ExperienceView>.Instance.AfterOpenGuideDelegate = () => {
                vp_Timer.In(0.1f, AfterExperienceView);
            };
        }

        // 游历界面
        void AfterExperienceView()
        {
            // This is a linear search over the items. Only the first entry with id eExploration
            // gets a bubble because of the break. If no entry matches, the guide stops here.
            for (int i = 0; i < Singleton<ExperienceView>.Instance.items.Count; i++)
            {
                if (Singleton<ExperienceView>.Instance.items[i].id == (int)Assets.Scripts.com.game.consts.Activity_Id.SECRT_AREA)
                {
                    SetCurrentGuideButton(Singleton<ExperienceView>.Instance.items[i].btnUc, BeforeClickExperice);
                    Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideAdventure_200"));
                    break;
                }
            }
        }

        // ClickExperience按钮
        void BeforeClickExperice()
        {
            Singleton<GuideView>.Instance.CloseView();
            Singleton<ExplorationView>.Instance.updateCallback = AfterOpenExplorationView;
        }

        // 冒险界面
        void AfterOpenExplorationView()
        {
            // A null guideButton ends the guide silently, while updateCallback still points at
            // this method.
            if (Singleton<ExplorationView>.Instance.guideButton != null)
            {
                SetCurrentGuideButton(Singleton<ExplorationView>.Instance.guideButton, BeforeClickExploration);
                Singleton<GuideView>.Instance.OpenLeftGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideExploration_300"));
            }
        }

        // Click冒险按钮
        void BeforeClickExploration()
        {
            Singleton<GuideView>.Instance.CloseView();
        }
    }
}

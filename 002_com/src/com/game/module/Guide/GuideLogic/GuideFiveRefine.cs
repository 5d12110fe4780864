/*
 * Points at the top-right btnLilian button and waits for ExperienceView to call its
 * AfterOpenGuideDelegate. After a short delay, it scrolls the view to the entry with id
 * BtnID.eOpenRefine and highlights it. Clicking that entry only closes the bubble. Separate
 * methods cover an AdventureInfoView step that highlights its _btn_ks button.
 */
using com.game.data;
using com.game.module.test;
using com.game.module.main;
using com.game.manager;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideFiveRefine : GuideBase
    {
        public GuideFiveRefine()
        {

        }

        public override void BeginGuide()
        {
            SetCurrentGuideButton(Singleton<MainTopRightView>.Instance.btnLilian, BeforeClickMainViewRoleButton);
            Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideFiveRefine_100"));
        }

        private void BeforeClickMainViewRoleButton()
        {
            Singleton<GuideView>.Instance.CloseView();

            Singleton<ExperienceView>.Instance.AfterOpenGuideDelegate = () => {

                // The 0.1 second vp_Timer delay runs AfterExperienceView after the view's delegate
                // call rather than inside it.
                vp_Timer.In(0.1f, AfterExperienceView);
            };
        }

        // 游历界面
        void AfterExperienceView()
        {
            // Only the first eOpenRefine entry is used. If none exists, no bubble appears and the
            // guide stops.
            for (int i = 0; i < Singleton<ExperienceView>.Instance.items.Count; i++)
            {
                if (Singleton<ExperienceView>.Instance.items[i].id == (int)Assets.Scripts.com.game.consts.Activity_Id.GONG_XUN)
                {
                    // The lambda captures i, but the loop breaks right after CenterOnItem. So i
                    // still indexes the matched item when the centring callback runs later; for
                    // example, a match at index 3 still reads items[3].
                    Singleton<ExperienceView>.Instance.CenterOnItem(Singleton<ExperienceView>.Instance.items[i], () => {

                        SetCurrentGuideButton(Singleton<ExperienceView>.Instance.items[i].btnUc, BeforeClickActiveArenaButton);
                        Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideFiveRefine_200"));
                    });

                    break;
                }
            }
        }

        // ClickExperience按钮
        void BeforeClickAdventureCenter()
        {
            Singleton<GuideView>.Instance.CloseView();
            Singleton<ExperienceView>.Instance.updateCallback = AfterExperienceView;
        }

        //Click 开启炼化按钮
        void BeforeClickActiveArenaButton()
        {
            Singleton<GuideView>.Instance.CloseView();
        }

        // 冒险回调
        private void AdventureUpdateCallback()
        {
            // Stores AfterAdventureInfoView so it runs when AdventureInfoView calls
            // AfterOpenGuideDelegate.
            Singleton<Com.Game.Module.Adventure.AdventureInfoView>.Instance.AfterOpenGuideDelegate = AfterAdventureInfoView;
        }

        // 冒险界面
        void AfterAdventureInfoView()
        {
            SetCurrentGuideButton(Singleton<Com.Game.Module.Adventure.AdventureInfoView>.Instance._btn_ks, BeforeClickKaishiButton);
            Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideFiveRefine_300"));
        }

        // Click开始按钮
        void BeforeClickKaishiButton()
        {
            Singleton<GuideView>.Instance.CloseView();
        }
    }

}

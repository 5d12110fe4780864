/*
 * Guides the player from btnYuanshen into PracticeMainView, onto the chkTianGong toggle when it is
 * not already on, then to TianGongView's selected item and finally its trump item. Each view
 * exposes AfterOpenGuideDelegate, which the previous step sets, so each hint appears only after
 * the view it points into has opened.
 */
using com.game.manager;
using com.game.vo;
using com.game.module.test;
using Com.Game.Module.Role.Equip;
using com.game.module.main;
using com.game.module.tiangong;
using com.game.module.tiangong.view;
using Com.Game.Module.Role;
using com.game.module.PrimordialSpirit;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideTianGong : GuideBase
    {
        public GuideTianGong() : base()
        { }

        public override void BeginGuide()
        {
            SetCurrentGuideButton(Singleton<MainBottomRightView>.Instance.btnYuanshen, BeforeClickMainViewRoleButton);
            Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideTianGong_100"));
        }

        private void BeforeClickMainViewRoleButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            Singleton<PracticeMainView>.Instance.AfterOpenGuideDelegate = () =>
            {
                // Waits 0.3 seconds after PracticeMainView opens before checking the toggle.
                vp_Timer.In(0.3f, AfterOpenPracticeView);
            };
         }

        private void AfterOpenPracticeView()
        {
            // If chkTianGong is already on, the toggle step is skipped and the item step runs
            // directly.
            if (!Singleton<PracticeMainView>.Instance.chkTianGong.value)
            {
                SetCurrentGuideToggle(Singleton<PracticeMainView>.Instance.chkTianGong, AfterClickTiangongButton);
                Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideTianGong_200"));
            }
            else 
            {
                AfterOpenTiangongView();
            }
        }


        public void AfterClickTiangongButton()
        {
            // Removes itself from the toggle so later changes to that toggle do not rerun this
            // step.
            RemoveToggleDelegate(Singleton<PracticeMainView>.Instance.chkTianGong, AfterClickTiangongButton);
            Singleton<GuideView>.Instance.CloseView();
            Singleton<TianGongView>.Instance.AfterOpenGuideDelegate = AfterOpenTiangongView;
        }
        public void AfterOpenTiangongView()
        {
            TianGongItem item = Singleton<TianGongView>.Instance.currSelectItem;
            // currSelectItem may be null, and then the guide stops without a hint. The later
            // trumpItem step has the same null check.
            if (item != null)
            {
                SetCurrentGuideButton(item.trumpItem, BeforeClickTiangongButton);
                Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideTianGong_300"));
            }
        }
      

        private void BeforeClickTiangongButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            TrumpContainer item = Singleton<TianGongView>.Instance.trumpItem;
            if (item != null)
            {
                SetCurrentGuideButton(item, BeforeClickTrumpItem);
                Singleton<GuideView>.Instance.OpenLeftGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideTianGong_400"));
            }
        }

        private void BeforeClickTrumpItem()
        {
            Singleton<GuideView>.Instance.CloseView();
        }
    }
}

/*
 * Guides skill learning from the main screen's head button into the role view's skill tab, then to
 * a skill button and its upgrade button. If upgrading is disabled, it goes to the role view's
 * close button instead. guideSkillIndex is handed to SkillView as CurrentGuideId before the skill
 * view's init callback is installed, and it also chooses the pointer side and hint. Each step
 * closes the GuideView pointer, then marks the next widget or leaves a callback on the view
 * opening next.
 */
using com.game.module.test;
using com.game.module.main;
using com.game.manager;
using Com.Game.Module.Role;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideSkillLearn : GuideBase
    {
        /// <summary>
        /// Target skill index for the guide; it isn't assigned anywhere in this class. Values up to
        /// 2 get a right-side pointer and larger values a downward one.
        /// </summary>
        public int guideSkillIndex;

        public GuideSkillLearn() : base() { }

        public override void BeginGuide()
        {
            GuideOpenRole();
        }

        private void GuideOpenRole()
        {
            SetCurrentGuideButton(Singleton<MainTopLeftView>.Instance.btn_head, new UIWidgetContainer.GuideDelegate(BeforeClickMainViewRoleButton));
            Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideSkillLearn_100"));
        }

        private void BeforeClickMainViewRoleButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            Singleton<RoleView>.Instance.AfterOpenGuideDelegate = delegate()
            {
                // A 0.5 second delay after the role view's hook fires, before the skill toggle is
                // checked.
                vp_Timer.In(0.5f,new vp_Timer.Callback(AfterOpenRoleView));
            };
            
        }

        private void AfterOpenRoleView()
        {
            // If the skill tab is already selected, the chain goes straight to AfterOpenSkillView
            // without setting CurrentGuideId or the init callback.
            if(!Singleton<RoleView>.Instance.ckb_skill.value)
            {
                SetCurrentGuideToggle(Singleton<RoleView>.Instance.ckb_skill, new EventDelegate.Callback(AfterClickSkillButton));
                Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideSkillLearn_200"));
            }
            else
            {
                AfterOpenSkillView();
            }
        }
        
        public void AfterClickSkillButton()
        {
            RemoveToggleDelegate(Singleton<RoleView>.Instance.ckb_skill, new EventDelegate.Callback(AfterClickSkillButton));
            Singleton<GuideView>.Instance.CloseView();
            // The index is given to SkillView before GuideSkillInitCallback is set; that callback
            // schedules AfterOpenSkillView 0.5 seconds later, which reads GuideSkillButton.
            Singleton<SkillView>.Instance.CurrentGuideId = guideSkillIndex;
            Singleton<SkillView>.Instance.GuideSkillInitCallback = () => 
            {
                vp_Timer.In(0.5f, new vp_Timer.Callback(AfterOpenSkillView));
            };           
        }

        public void AfterOpenSkillView()
        {
            
            // A null guide skill button ends the guide with no pointer.
            if(Singleton<SkillView>.Instance.GuideSkillButton !=null)
            {
                SetCurrentGuideButton(Singleton<SkillView>.Instance.GuideSkillButton,new UIWidgetContainer.GuideDelegate(BeforeClickLeftButton));
                // For example, guideSkillIndex 2 opens a right pointer with GuideSkillLearn_300,
                // while 3 opens a down pointer with GuideSkillLearn_400.
                if(guideSkillIndex <= 2)
                {
                    Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideSkillLearn_300"));
                }
                else
                {
                    Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideSkillLearn_400"));
                }
            }
        }

        private void BeforeClickLeftButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            // If the upgrade button is disabled, the guide skips the upgrade prompt. It advances
            // GuideManager.CurStep by one itself and points at the role view's close button
            // instead.
            if(Singleton<SkillView>.Instance.UpgradeButton.isEnabled)
            {
                SetCurrentGuideButton(Singleton<SkillView>.Instance.UpgradeButton, new UIWidgetContainer.GuideDelegate(BeforeClickOkButton));
                Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideSkillLearn_500"));
            }
            else
            {
                GuideManager.Instance.CurStep += 1;
                SetCurrentGuideButton(Singleton<RoleView>.Instance.btn_close, new UIWidgetContainer.GuideDelegate(BeforeClickCloseButton));
                Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideSkillLearn_600"));
            }
        }

        private void BeforeClickOkButton()
        {
            // Final step on the upgrade path: only the pointer is closed.
            Singleton<GuideView>.Instance.CloseView();
        }

        private void BeforeClickCloseButton()
        {
            // Final step on the close-button path, reached after CurStep was already advanced.
            Singleton<GuideView>.Instance.CloseView();            
        }
    }
}

/*
 * Guides the player from the main screen's btnLianbaolu button into the alchemy view's rune tab,
 * then to an equipment entry, a rune hole, a rune item and the operate button. Each step closes
 * the GuideView pointer, then either marks the next widget or installs a callback on the view
 * expected to open next. Missing widgets are handled in two ways. With no guide equipment, the
 * equipment step is skipped. A null rune hole or rune, or an operate label that doesn't match,
 * ends the guide without a pointer.
 */
using com.game.module.test;
using com.game.module.main;
using com.game.manager;
using Com.Game.Module.Role.Equip;
using Assets.Scripts.com.game.module.Alchemy.Polish;
using Assets.Scripts.com.game.module.Alchemy;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideRune : GuideBase
    {
        public GuideRune() : base() { }

        public override void BeginGuide()
        {
            GuideOpenAlchemy();
        }

        private void GuideOpenAlchemy()
        {
            SetCurrentGuideButton(Singleton<MainBottomRightView>.Instance.btnLianbaolu, new UIWidgetContainer.GuideDelegate(BeforeClickMainViewRoleButton));
            Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideRune_100"));
        }

        private void BeforeClickMainViewRoleButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            // The next step hangs on EquipList's open hook, even though AfterOpenAlchemyView then
            // reads AlchemyView's rune toggle.
            Singleton<EquipList>.Instance.AfterOpenGuideDelegate = AfterOpenAlchemyView;
                
        }

        private void AfterOpenAlchemyView()
        {
            if(!Singleton<AlchemyView>.Instance.chkRune.value)
            {
                SetCurrentGuideToggle(Singleton<AlchemyView>.Instance.chkRune, new EventDelegate.Callback(AfterClickRuneButton));
                Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideRune_200"));
                // The rune view's hook is installed only on this branch; when the tab is already
                // on, AfterOpenRuneView runs at once instead, with no 0.1 second delay.
                Singleton<RuneView>.Instance.AfterOpenGuideDelegate = delegate()
                {
                    vp_Timer.In(0.1f, new vp_Timer.Callback(AfterOpenRuneView));
                };
            }
            else
            {
                AfterOpenRuneView();
            }
        }

        public void AfterClickRuneButton()
        {
            // Ignores a change that leaves the toggle off; the callback stays registered until the
            // rune tab is actually selected.
            if (!Singleton<AlchemyView>.Instance.chkRune.value)
            {
                return;
            }
            RemoveToggleDelegate(Singleton<AlchemyView>.Instance.chkRune, new EventDelegate.Callback(AfterClickRuneButton));
            Singleton<GuideView>.Instance.CloseView();
        }


        public void AfterOpenRuneView()
        {
            Button firstEquip = Singleton<RuneView>.Instance.GetGuideEquip();
            if (firstEquip != null)
            {
                SetCurrentGuideButton(firstEquip, new UIWidgetContainer.GuideDelegate(AfterClickEquipButton));
                Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideRune_300"));
            }
            else
            {
                // With no guide equipment, the chain skips straight to the rune hole step.
                AfterShowEquipDetail();
            }
        }

        private void AfterClickEquipButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            // A zero-delay timer defers the rune hole lookup instead of running it inline from the
            // click handler.
            vp_Timer.In(0f,new vp_Timer.Callback(AfterShowEquipDetail));
        }

        private void AfterShowEquipDetail()
        {
            Button guideRuneHole = Singleton<RuneView>.Instance.GetGuideRuneHole();
            if (guideRuneHole != null)
            {
                SetCurrentGuideButton(guideRuneHole,new UIWidgetContainer.GuideDelegate(AfterShowEquipDetail1));
                // Reuses the GuideRune_200 hint already shown on the rune tab step.
                Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideRune_200"));
            }
        }
        private void AfterShowEquipDetail1()
        {
            Singleton<GuideView>.Instance.CloseView();
            ItemContainer item = Singleton<RuneView>.Instance.GetGuideRune();
            if (item != null)
            {
                // Passes null second and AfterClickRuneItem third, the same call shape as the
                // power guide's xuemai step.
                SetCurrentGuideButton(item, null, new UIWidgetContainer.GuideDelegate(AfterClickRuneItem));
                Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideRune_400"));
            }
        }

        private void AfterClickRuneItem()
        {
            Singleton<GuideView>.Instance.CloseView();
            AfterShowTips();
        }

        private void AfterShowTips()
        {
            // Points at the operate button only when its label equals the localized GuideRune_500
            // word; any other label ends the guide here.
            if (Singleton<RuneView>.Instance.btnOprate.label.text == LanguageManager.GetWord("GuideRune_500"))
            {
                SetCurrentGuideButton(Singleton<RuneView>.Instance.btnOprate, new UIWidgetContainer.GuideDelegate(BeforeClickOperateButton));
                Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideRune_600"));
            }
        }

        private void BeforeClickOperateButton()
        {
            // Final step: closing the pointer ends the rune chain.
            Singleton<GuideView>.Instance.CloseView();            
        }

    }
}

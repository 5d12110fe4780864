/*
 * Guides the mark flow: from the alchemy button in the main bottom-right view, through
 * AlchemyView's chkMark toggle, to an equipment slot, the summon button and a hole in MarkView.
 * EquipList's AfterOpenGuideDelegate starts the in-view steps. MarkView's updateCallback is
 * assigned twice: first to pick an equipment slot, then, after summoning, to pick a hole. All
 * pointers carry an empty text.
 */
using com.game.manager;
using com.game.module.main;
using com.game.module.test;
using Com.Game.Module.Role.Equip;
using Assets.Scripts.com.game.module.Alchemy;
using Assets.Scripts.com.game.module.Alchemy.Polish;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideEquipMark : GuideBase
    {
        public override void BeginGuide()
        {
            GuideOpenAlchemy();
        }

        void GuideOpenAlchemy()
        {
            SetCurrentGuideButton(Singleton<MainBottomRightView>.Instance.btnLianbaolu, BeforeClickMainViewRoleButton);
            Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, string.Empty);
        }

        void BeforeClickMainViewRoleButton()
        {
            Singleton<GuideView>.Instance.CloseView();

            Singleton<EquipList>.Instance.AfterOpenGuideDelegate = AfterOpenAlchemyView;
        }

        void AfterOpenAlchemyView()
        {
            if (Singleton<AlchemyView>.Instance.chkMark.value == false)
            {
                // When chkMark is off, AfterOpenMarkView is attached both to the toggle and to
                // MarkView's AfterOpenGuideDelegate, so either one can move the flow forward. When
                // chkMark is already on, the equipment step runs at once.
                SetCurrentGuideToggle(Singleton<AlchemyView>.Instance.chkMark, AfterOpenMarkView);
                Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform, string.Empty);

                Singleton<MarkView>.Instance.AfterOpenGuideDelegate = AfterOpenMarkView;
            }
            else
            {
                AfterOpenMarkView1();
            }


        }

        #region 打孔引导
        public void AfterOpenMarkView()
        {
            // Calls that arrive while chkMark is still off are ignored, so a toggle change that
            // leaves it unselected keeps the pointer on the toggle.
            if (Singleton<AlchemyView>.Instance.chkMark.value == false)
            {
                return;
            }

            RemoveToggleDelegate(Singleton<AlchemyView>.Instance.chkMark, AfterOpenMarkView);
            Singleton<GuideView>.Instance.CloseView();
            Singleton<MarkView>.Instance.updateCallback = AfterOpenMarkView1;
        }

        public void AfterOpenMarkView1()
        {
            var btn = Singleton<MarkView>.Instance.GetGuideEquip();
            // When GetGuideEquip returns null, no pointer is shown and the flow waits for a later
            // updateCallback call.
            if (btn != null)
            {
                SetCurrentGuideButton(btn, AfterClickEquipButton);
                Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform, string.Empty);
            }
        }

        void AfterClickEquipButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            // The summon pointer follows straight after the equipment click, with no callback from
            // MarkView in between.
            SetCurrentGuideButton(Singleton<MarkView>.Instance.btnSummon, AfterClickSummon);
            Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform, string.Empty);
        }

        void AfterClickSummon()
        {
            Singleton<GuideView>.Instance.CloseView();

            Singleton<MarkView>.Instance.updateCallback = AfterSummonSucc;
        }

        void AfterSummonSucc()
        {
            var btn = Singleton<MarkView>.Instance.GetGuideHole();
            if (btn != null)
            {
                SetCurrentGuideButton(btn, AfterClickHole);
                Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform, string.Empty);
            }
        }
            
        void AfterClickHole()
        {
            Singleton<GuideView>.Instance.CloseView();
        }


        #endregion
    }
}

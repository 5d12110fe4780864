/*
 * Guides equipment polishing: from the alchemy button in the main bottom-right view, through
 * AlchemyView's chkPolish toggle, to the equipment at position 1 in EquipList, then to
 * PolishView's polish and replace buttons. EquipList's AfterOpenGuideDelegate starts the in-view
 * steps. PolishView's AfterOpenGuideDelegate, deferred by 0.1 s, brings up the equipment pointer.
 * Its updateCallback brings up the replace pointer after a polish. Texts come from the keys
 * GuideEquipPolish_100 to _500.
 */
using com.game.manager;
using com.game.module.main;
using com.game.module.test;
using Assets.Scripts.com.game.module.Alchemy;
using Com.Game.Module.Role.Equip;
using Assets.Scripts.com.game.module.Alchemy.Polish;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideEquipPolish : GuideBase
    {
        public override void BeginGuide()
        {
            GuideOpenAlchemy();
        }

        void GuideOpenAlchemy()
        {
            SetCurrentGuideButton(Singleton<MainBottomRightView>.Instance.btnLianbaolu, BeforeClickMainViewRoleButton);
            Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideEquipPolish_100"));
        }

        void BeforeClickMainViewRoleButton()
        {
            Singleton<GuideView>.Instance.CloseView();

            Singleton<EquipList>.Instance.AfterOpenGuideDelegate = AfterOpenAlchemyView;
        }

        void AfterOpenAlchemyView()
        {
            // If chkPolish is already on, the equipment step runs straight away. Otherwise the
            // toggle is pointed at, and PolishView's open callback is set so that the flow
            // continues.
            if (Singleton<AlchemyView>.Instance.chkPolish.value == false)
            {
                SetCurrentGuideToggle(Singleton<AlchemyView>.Instance.chkPolish, AfterClickPolishButton);
                Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideEquipPolish_200"));

                Singleton<PolishView>.Instance.AfterOpenGuideDelegate = () =>
                {
                    vp_Timer.In(0.1f, AfterOpenPolishView);
                };
            }
            else
            {
                AfterOpenPolishView();
            }
        }

        public void AfterClickPolishButton()
        {
            // Toggle changes that leave chkPolish off are ignored, which keeps the toggle pointer
            // visible.
            if (Singleton<AlchemyView>.Instance.chkPolish.value == false)
            {
                return;
            }

            RemoveToggleDelegate(Singleton<AlchemyView>.Instance.chkPolish, AfterClickPolishButton);

            Singleton<GuideView>.Instance.CloseView();
        }
        #region 洗练引导

        public void AfterOpenPolishView()
        {
            //武器位的装备
            var equip = Singleton<EquipList>.Instance.GetEquipByPos(1); //获取第一位置
            // A missing or empty item at position 1 stops the guide here with no pointer. No
            // callback is set that would retry it.
            if (equip != null && !equip.isEmpty())
            {
                SetCurrentGuideButton(equip, BeforeClickEquipItem);
                Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform,LanguageManager.GetWord("GuideEquipPolish_300"));
            }
        }

        void BeforeClickEquipItem()
        {
            Singleton<GuideView>.Instance.CloseView();
            // No view callback is awaited between the equipment click and the polish pointer.
            SetCurrentGuideButton(Singleton<PolishView>.Instance.btnPolish, BeforeClickPolishButton);
            Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideEquipPolish_400"));
        }

        void BeforeClickPolishButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            // updateCallback is set inside the click handler, so the replace pointer appears only
            // once PolishView invokes it.
            Singleton<PolishView>.Instance.updateCallback = AfterPolishOk;
        }

        void AfterPolishOk()
        {
            SetCurrentGuideButton(Singleton<PolishView>.Instance.btnReplace, BeforeClickReplaceButton);
            Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideEquipPolish_500"));
        }

        void BeforeClickReplaceButton()
        {
            Singleton<GuideView>.Instance.CloseView();

        }

        #endregion
    }
}

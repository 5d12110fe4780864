/*
 * Walks the player from the main screen's btnLianbaolu button into the AlchemyView, then to the
 * item in EquipList's eAccessory1 slot, then to AlchemyView's btnCer. Each step passes a control
 * and the follow-up method to SetCurrentGuideButton and opens a localized GuideView bubble. When a
 * view must open first, the next step waits in that view's AfterOpenGuideDelegate. The chain ends
 * silently if the alchemy view is inactive, the slot holds nothing or btnCer is not visible.
 */
using com.game.vo;
using Com.Game.Module.Role.Equip;
using UnityEngine;
using com.u3d.bases.display.vo;
using com.game.manager;
using Com.Game.Utils;
using Com.Game.Module.Exploration;
using Assets.Scripts.com.game.module.Alchemy;
using com.game.module.test;
using com.game.module.main;
using com.game.module.Guide;
using Com.Game.Module.Trump;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideEquipStren3 : GuideBase
    {
        public GuideEquipStren3()
        {

        }

        public override void BeginGuide()
        {
            GuideOpenAlchemy();
        }

        // Opent炼宝炉界面
        void GuideOpenAlchemy()
        {
            SetCurrentGuideButton(Singleton<MainBottomRightView>.Instance.btnLianbaolu, BeforeClickMainViewRoleButton);
            Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideEquipStren3_100"));
        }

        private void BeforeClickMainViewRoleButton()
        {
            // The delegate is set before CloseView, so AfterOpenEquipView is ready by the time
            // EquipList invokes AfterOpenGuideDelegate.
            Singleton<EquipList>.Instance.AfterOpenGuideDelegate = AfterOpenEquipView;

            Singleton<GuideView>.Instance.CloseView();
        }

        // 界面
        void AfterOpenEquipView()
        {
            // If AlchemyView is not active in the hierarchy, this returns and the guide stops with
            // no bubble.
            if (!Singleton<AlchemyView>.Instance.gameObject.activeInHierarchy)
                return;

            ItemContainer equipItem = Singleton<EquipList>.Instance.GetEquipByPos((int)EquipPos.eAccessory1);
            // A null or empty eAccessory1 slot leaves nothing to point at, so no step follows.
            if (equipItem != null && !equipItem.isEmpty())
            {
                // Routing BeforeClickEquipItem through vp_Timer with a zero delay moves it out of
                // the click handler. The btnCer check then runs once the click is processed.
                SetCurrentGuideButton(equipItem, () => {
                    vp_Timer.In(0f, BeforeClickEquipItem);
                });
                Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideEquipStren3_200"));
            }
        }

        // Clickitem
        void BeforeClickEquipItem()
        {
            Singleton<GuideView>.Instance.CloseView();

            // A hidden btnCer ends the guide here, with the previous bubble already closed.
            if (Singleton<AlchemyView>.Instance.btnCer.gameObject.activeSelf)
            {
                SetCurrentGuideButton(Singleton<AlchemyView>.Instance.btnCer, BeforeClickCerButton);
                Singleton<GuideView>.Instance.OpenLeftGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideEquipStren3_300"));
            }
        }

        void AfterOpenEquipTips()
        {
            vp_Timer.In(0.5f, GuideEquipButton);
        }

        // Opent装备界面
        void GuideEquipButton()
        {
            Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideEquipStren3_400"));
        }

        // Click强化按钮
        void BeforeClickCerButton()
        {
            Singleton<GuideView>.Instance.CloseView();
        }

        // 最后关闭
        void BeforeClickCloseButton()
        {
            Singleton<GuideView>.Instance.CloseView();
        }
    }
}

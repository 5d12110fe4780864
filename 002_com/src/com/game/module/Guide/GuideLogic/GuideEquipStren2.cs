/*
 * Walks the player from the main screen's btnLianbaolu button into the AlchemyView, then to the
 * item in EquipList's eAccessory2 slot, then to AlchemyView's btnCer. Each step passes a
 * highlighted control and the method for the next step to SetCurrentGuideButton, and opens a
 * GuideView bubble with localized text. When a new view must open first, the next step is stored
 * in that view's AfterOpenGuideDelegate. The chain stops without a bubble if the alchemy view is
 * inactive, the slot is empty or btnCer is hidden.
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
    public class GuideEquipStren2 : GuideBase
    {
        public GuideEquipStren2()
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
            Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideEquipStren2_100"));
        }

        private void BeforeClickMainViewRoleButton()
        {
            // The delegate is stored before the bubble closes, so AfterOpenEquipView is already in
            // place when EquipList calls its AfterOpenGuideDelegate.
            Singleton<EquipList>.Instance.AfterOpenGuideDelegate = AfterOpenEquipView;

            Singleton<GuideView>.Instance.CloseView();
        }

        // 界面
        void AfterOpenEquipView()
        {
            // This step can be called while AlchemyView is not shown in the hierarchy; the guide
            // then ends here with no bubble.
            if (!Singleton<AlchemyView>.Instance.gameObject.activeInHierarchy)
                return;

            ItemContainer equipItem = Singleton<EquipList>.Instance.GetEquipByPos((int)EquipPos.eAccessory2);
            if (equipItem != null && !equipItem.isEmpty())
            {
                // The zero delay still sends BeforeClickEquipItem through vp_Timer instead of
                // calling it inline. Its btnCer visibility check therefore runs after this click
                // has been handled, not during it.
                SetCurrentGuideButton(equipItem, () => {
                    vp_Timer.In(0f, BeforeClickEquipItem);
                });
                Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideEquipStren2_200"));
            }
        }

        // Clickitem
        void BeforeClickEquipItem()
        {
            Singleton<GuideView>.Instance.CloseView();

            // If btnCer is hidden for the selected item, the bubble is already closed and no later
            // step is set.
            if (Singleton<AlchemyView>.Instance.btnCer.gameObject.activeSelf)
            {
                SetCurrentGuideButton(Singleton<AlchemyView>.Instance.btnCer, BeforeClickCerButton);
                Singleton<GuideView>.Instance.OpenLeftGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideEquipStren2_300"));
            }
        }

        void AfterOpenEquipTips()
        {
            vp_Timer.In(0.5f, GuideEquipButton);
        }

        // Opent装备界面
        void GuideEquipButton()
        {
            Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideEquipStren2_400"));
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

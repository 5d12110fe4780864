/*
 * Guides the player through the trump screens. The path runs from btnFabao on the main screen into
 * TrumpListView, over its btnTrump toggle and guideFabaoButton, then to the equip button from
 * TrumpInfoView.GetGuideEquip, and finally to TrumpEquipView's GuideLeftButton. Each click step
 * closes the current GuideView bubble and stores the next step in a callback on the view about to
 * open, usually behind a short vp_Timer delay. A step whose target control is null ends the chain
 * without a bubble.
 */
using com.game.vo;
using UnityEngine;
using com.u3d.bases.display.vo;
using com.game.manager;
using Com.Game.Utils;
using Com.Game.Module.Exploration;
using com.game.module.test;
using com.game.module.main;
using com.game.module.Guide;
using Com.Game.Module.Trump;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideFabaoEquip : GuideBase
    {
        public GuideFabaoEquip()
        {

        }

        public override void BeginGuide()
        {
            GuideOpenTrump();
        }

        // OpentrumpView
        void GuideOpenTrump()
        {
            SetCurrentGuideButton(Singleton<MainBottomRightView>.Instance.btnFabao, BeforeClickMainViewTrumpButton);
            Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideFabaoEquip_100"));
        }

        private void BeforeClickMainViewTrumpButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            Singleton<TrumpListView>.Instance.updateCallbackFabao = () =>
            {
                // AfterOpenTrumpView runs 0.3 seconds after TrumpListView calls
                // updateCallbackFabao, not inside that call.
                vp_Timer.In(0.3f, AfterOpenTrumpView); //延迟0.3秒执行
            };
        }

        // trumpItemView
        void AfterOpenTrumpView()
        {
            // If btnTrump is already selected there is nothing to click, so the guide moves
            // straight to the item step. Otherwise SetCurrentGuideToggle ties
            // AfterClickTrumpButton to the toggle.
            if (!Singleton<TrumpListView>.Instance.btnTrump.value)
            {
                SetCurrentGuideToggle(Singleton<TrumpListView>.Instance.btnTrump, AfterClickTrumpButton);
                Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideFabaoEquip_200"));
            }
            else
            {
                AfterClickTrumpButton();
            }
        }

        // AndtrumpItemView
        void AfterClickTrumpButton()
        {
            // CloseView runs on both paths, including the direct one where no toggle bubble was
            // opened.
            Singleton<GuideView>.Instance.CloseView();
            Button trumpItemViewButton = Singleton<TrumpListView>.Instance.guideFabaoButton;
            if (trumpItemViewButton != null)
            {
                SetCurrentGuideButton(trumpItemViewButton, BeforeClickTrumpItem);
                Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideFabaoEquip_300"));
                // guideFabaoButton is cleared once it has been highlighted, so a second call to
                // this step finds null and shows no bubble.
                Singleton<TrumpListView>.Instance.guideFabaoButton = null;
            }
        }

        // ClicktrumpItem
        void BeforeClickTrumpItem()
        {
            Singleton<GuideView>.Instance.CloseView();
            Singleton<TrumpListView>.Instance.resetScrollViewPosition();
            // The 0.1 second delay puts AfterOpenTrumpInfoView after TrumpInfoView's delegate
            // call, not within it.
            Singleton<TrumpInfoView>.Instance.AfterOpenGuideDelegate = () => {
                vp_Timer.In(0.1f, AfterOpenTrumpInfoView);
            };
        }

        // Opent装备tips
        void AfterOpenTrumpInfoView()
        {
            // The equip button comes from GetGuideEquip; a null result stops the guide at this
            // point.
            Button trumpEquipButton = Singleton<TrumpInfoView>.Instance.GetGuideEquip();
            if (trumpEquipButton != null)
            {
                SetCurrentGuideButton(trumpEquipButton, BeforeClickEquipItem);
                Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideFabaoEquip_400"));
            }
        }

        // Opent装备界面
        void BeforeClickEquipItem()
        {
            Singleton<GuideView>.Instance.CloseView();
            Singleton<TrumpEquipView>.Instance.AfterOpenGuideDelegate = AfterOpenTrumpEquipView;
        }

        // 界面
        void AfterOpenTrumpEquipView()
        {
            // This is the final bubble. Its click handler, BeforeClickCloseButton, only closes the
            // bubble, which ends this guide.
            SetCurrentGuideButton(Singleton<TrumpEquipView>.Instance.GuideLeftButton, BeforeClickCloseButton);
            Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideFabaoEquip_500"));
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

/*
 * Guides using a bag item on a trump. btnBeibao opens GoodsView; 0.1 seconds after that view
 * opens, the button from GetGuideItem is highlighted, then GoodsDetailView's btnUse, then
 * TrumpExpView's guideButton. AfterOpenBagView, when run, first selects the GoodTable tab if it is
 * off and then moves to the item step. CurrentGuideType is reset to 0 when no item is found and at
 * the final step.
 */
using com.game.manager;
using com.game.vo;
using com.game.data;
using com.game.module.test;
using Com.Game.Module.Role.Equip;
using com.game.module.main;
using Assets.Scripts.com.game.module.Role.Goods;
using com.game.module.map;
using UnityEngine;
using Com.Game.Module.Role;
using Com.Game.Module.Trump;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideTrumpExp : GuideBase
    {
        public GuideTrumpExp() : base()
        { }

        public override void BeginGuide()
        {
            SetCurrentGuideButton(Singleton<MainBottomRightView>.Instance.btnBeibao, BeforeClickMainViewTrumpButton);
            Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideTrumpExp_100"));
        }

        private void BeforeClickMainViewTrumpButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            // Skips the tab step: the item hint is placed 0.1 seconds after GoodsView reports it
            // opened.
            Singleton<GoodsView>.Instance.AfterOpenGuideDelegate = () => { 
                vp_Timer.In(0.1f,AfterOpenConsumeView);
            };
        }

        private void AfterOpenBagView()
        {
            // The tab is found by casting GoodsType.GoodTable to uint as the bagToggles key. If
            // that tab is already on, the item step runs directly.
            if (!Singleton<GoodsView>.Instance.bagToggles[(uint)GoodsType.GoodTable].value)
            {
                SetCurrentGuideToggle(Singleton<GoodsView>.Instance.bagToggles[(uint)GoodsType.GoodTable], AfterClickConsumeButton);
                Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideTrumpExp_200"));
            }
            else
            {
                AfterOpenConsumeView();
            }
        }

        private void AfterClickConsumeButton()
        {
            // Removes itself from the toggle so later tab changes do not rerun this step.
            RemoveToggleDelegate(Singleton<GoodsView>.Instance.bagToggles[(uint)GoodsType.GoodTable], AfterClickConsumeButton);
            Singleton<GuideView>.Instance.CloseView();
            AfterOpenConsumeView();
        }

        private void AfterOpenConsumeView()
        {
            Button button = Singleton<GoodsView>.Instance.GetGuideItem();
            if (button != null)
            {
                SetCurrentGuideButton(button, BeforeClickTrumpItem);

                
                // Unity screen y grows upward from the bottom. An item in the lower half gets the
                // down hint with text 300, and any other gets the right hint with text 400; for
                // example, y 300 on a 1080-high screen is below 540, so it gets the down hint.
                if (Singleton<MapControl>.Instance.MyCamera.UiCamera.WorldToScreenPoint(button.transform.position).y < Screen.height / 2)
                {
                    Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideTrumpExp_300"));
                }
                else 
                {
                    Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideTrumpExp_400"));
                }
            }
            else
            {
                // With no item to point at, CurrentGuideType is reset to 0 and the guide ends
                // here.
                GuideManager.Instance.CurrentGuideType = 0;
            }
        }

        private void BeforeClickTrumpItem()
        {
            Singleton<GuideView>.Instance.CloseView();
            Singleton<GoodsDetailView>.Instance.AfterOpenGuideDelegate = AfterOpenGoodsDetailView;
        }

        private void AfterOpenGoodsDetailView()
        {
            SetCurrentGuideButton(Singleton<GoodsDetailView>.Instance.btnUse, BeforeClickUseButton);
            Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideTrumpExp_500"));
        }

        private void BeforeClickUseButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            // Waits 0.1 seconds after TrumpExpView opens before placing the last hint.
            Singleton<TrumpExpView>.Instance.AfterOpenGuideDelegate = () => { 
                vp_Timer.In(0.1f,AfterOpenTrumpExpView);
            };
        }

        private void AfterOpenTrumpExpView()
        {
            if (Singleton<TrumpExpView>.Instance.guideButton != null)
            {
                SetCurrentGuideButton(Singleton<TrumpExpView>.Instance.guideButton, BeforeClickFabaoItem);
                Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideTrumpExp_600"));
            }
            // Runs whether or not guideButton was found. Any hint already shown stays until
            // BeforeClickFabaoItem closes it.
            GuideManager.Instance.CurrentGuideType = 0;


        }

        private void BeforeClickFabaoItem()
        {
            Singleton<GuideView>.Instance.CloseView();
        }

       
    }

}

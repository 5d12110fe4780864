/*
 * Guides a first purchase in the mall. If MallView exposes a guide button, it stops the player's
 * walking and points at that item. Once the buy view's guideCallback fires, it points at the buy
 * button. It closes the pointer when buy is tapped.
 */
using com.game.module.test;
using com.game.module.Mall;
using com.game.manager;
using com.u3d.bases.display.controler;
namespace com.game.module.Guide.GuideLogic
{
    public class GuideShopBuy : GuideBase
    {
        public GuideShopBuy() : base() { }

        public override void BeginGuide()
        {
            // A null guide button means the guide does nothing at all, and the player's movement
            // isn't halted either.
            if(Singleton<MallView>.Instance.guideButton == null)
            {
                return;
            }
            ((MeControler)AppMap.Instance.me.Controller).StopWalk(true);
            SetCurrentGuideButton(Singleton<MallView>.Instance.guideButton, new UIWidgetContainer.GuideDelegate(BeforeClickShopItem));
            Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideShopBuy_100"));
        }

        private void BeforeClickShopItem()
        {
            Singleton<GuideView>.Instance.CloseView();
            // The buy view's guideCallback carries the chain on to the buy button step.
            Singleton<MallView>.Instance.buyView.guideCallback = AfterOpenMallPuyView;
        }

        private void AfterOpenMallPuyView()
        {
            SetCurrentGuideButton(Singleton<MallView>.Instance.buyView.btnBuy, new UIWidgetContainer.GuideDelegate(BeforeClickBuyButton));
            Singleton<GuideView>.Instance.OpenLeftGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideShopBuy_200"));
        }

        private void BeforeClickBuyButton()
        {
            Singleton<GuideView>.Instance.CloseView();
        }
    }
}

/*
 * Guides equipping a trump in four hints: btnFabao, then TrumpListView's guideButton, then
 * TrumpInfoView's guide equip button, then TrumpEquipView's GuideLeftButton. Each step hands the
 * next one to the view that will open, through updateCallback or AfterOpenGuideDelegate. The last
 * click only closes the hint.
 */
using com.game.manager;
using com.game.vo;
using com.game.module.test;
using Com.Game.Module.Role.Equip;
using Com.Game.Module.Trump;
using com.game.module.main;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideTrumpEquip : GuideBase
    {
        public GuideTrumpEquip() : base()
        { }

        public override void BeginGuide() 
        {
            GuideOpenTrump();
        }

        private void GuideOpenTrump()
        {
            // On the first trigger, btnFabao's open status is refreshed and a flying hint with
            // text 100 is used. Otherwise a plain down hint with text 200 points at the same
            // button.
            if (GuideManager.Instance.CheckFisrtTrigger())
            {
                Singleton<global::com.game.module.main.MainBottomRightView>.Instance.UpdateButtonOpenStatus(Singleton<global::com.game.module.main.MainBottomRightView>.Instance.btnFabao);
                SetCurrentGuideButton(Singleton<global::com.game.module.main.MainBottomRightView>.Instance.btnFabao, BeforeClickMainViewTrumpButton);
                Singleton<GuideView>.Instance.OpenFlyButtonGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideTrumpEquip_100"),true);
            }
            else
            {
                SetCurrentGuideButton(Singleton<global::com.game.module.main.MainBottomRightView>.Instance.btnFabao, BeforeClickMainViewTrumpButton);
                Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideTrumpEquip_200"));
            }
        }

        private void BeforeClickMainViewTrumpButton()
        {
            Singleton<GuideView>.Instance.CloseView();
            // This step uses updateCallback, so it runs when TrumpListView refreshes.
            Singleton<TrumpListView>.Instance.updateCallback = AfterOpenTrumpView;
        }

        private void AfterOpenTrumpView()
        {
			 Button item = Singleton<TrumpListView>.Instance.guideButton;
			 // guideButton is cleared after use, so a later refresh of the list does not show this
			 // hint again.
			 if(item != null)
			 {
	            SetCurrentGuideButton(item, BeforeClickTrumpItem);
	            Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideTrumpEquip_300"));
	            Singleton<TrumpListView>.Instance.guideButton = null;
			 }
        }
		
        private void BeforeClickTrumpItem()
        {
            Singleton<GuideView>.Instance.CloseView();
            // Resets the list's scroll position, then waits 0.1 seconds after TrumpInfoView opens
            // before the next hint.
            Singleton<Com.Game.Module.Trump.TrumpListView>.Instance.resetScrollViewPosition();
            Singleton<Com.Game.Module.Trump.TrumpInfoView>.Instance.AfterOpenGuideDelegate = () => { 
                vp_Timer.In(0.1f,AfterOpenTrumpInfoView);
            };
        }
		
		private void AfterOpenTrumpInfoView()
        {
            Button item = Singleton<Com.Game.Module.Trump.TrumpInfoView>.Instance.GetGuideEquip();
			// A null from GetGuideEquip ends the guide without a further hint.
			if(item != null)
			{
	            SetCurrentGuideButton(item, BeforeClickEquipItem);
	            Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideTrumpEquip_400"));
			}
        }


        private void BeforeClickEquipItem()
        {
            Singleton<GuideView>.Instance.CloseView();
            Singleton<Com.Game.Module.Trump.TrumpEquipView>.Instance.AfterOpenGuideDelegate = AfterOpenTrumpEquipView;
        }

        private void AfterOpenTrumpEquipView()
        {
            // Final step: the handler for GuideLeftButton only closes the hint.
            SetCurrentGuideButton(Singleton<Com.Game.Module.Trump.TrumpEquipView>.Instance.GuideLeftButton, BeforeClickCloseButton);
            Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideTrumpEquip_500"));
        }

        private void BeforeClickCerButton()
        {
            Singleton<GuideView>.Instance.CloseView();
        }

        private void BeforeClickCloseButton()
        {
            Singleton<GuideView>.Instance.CloseView();
        }
    }
}

/*
 * Points the player at btnMount on the main bottom-right view and closes the hint once that button
 * is clicked. The guide has only this single step, and neither branch gives the hint any text.
 */
using com.game.module.test;
using com.game.module.main;
using UnityEngine;
using com.game.cmd;
using com.game.vo;
using com.game.module.effect;
using com.game.data;
using com.u3d.bases.display.character;
using com.game.manager;

namespace com.game.module.Guide.GuideLogic
{
	///坐骑引导，包含激活和分享
	public class GuideMount : GuideBase 
	{
		public GuideMount() : base(){}
		
		///开始进行新手引导
		public override  void BeginGuide()
		{
			GuideOpenMount();
		}

		private void  GuideOpenMount()
		{
			// When CheckFisrtTrigger is true, the button's open status is refreshed and it gets a
			// fly-button hint. Otherwise a plain down hint is shown. Both branches register the
			// same click handler.
			if (GuideManager.Instance.CheckFisrtTrigger()) 
			{
				Singleton<MainBottomRightView>.Instance.UpdateButtonOpenStatus(Singleton<MainBottomRightView>.Instance.btnMount);
				SetCurrentGuideButton(Singleton<MainBottomRightView>.Instance.btnMount, BeforeClickMainViewGuildButton);
				Singleton<GuideView>.Instance.OpenFlyButtonGuide(CurrentGuideButton.transform, string.Empty, true);
			} 
			else 
			{
				SetCurrentGuideButton(Singleton<MainBottomRightView>.Instance.btnMount, BeforeClickMainViewGuildButton);
				Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, string.Empty);

			}
		}
		
		private void BeforeClickMainViewGuildButton()
		{
			Singleton<GuideView>.Instance.CloseView();
		}
	}
}

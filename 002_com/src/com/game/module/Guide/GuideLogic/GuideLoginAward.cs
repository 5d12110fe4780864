/*
 * Leads the player from btnLoginReward on the main top-right view to the button that ActivityView
 * exposes as guideButton. The second step is not tied to a click in the main view. It runs only
 * when ActivityView invokes GuideAwardCallback, and it looks up guideButton at that moment. Every
 * highlighted button closes its hint when clicked.
 */
using com.game.module.test;
using com.game.module.main;
using com.game.manager;
using com.u3d.bases.display;
using UnityEngine;
using com.game.cmd;
using com.game.vo;
using com.game.module.effect;
using com.game.data;
using com.game.Public.Confirm;
using Com.Game.Module.Activity;
using com.game.module.LoginAward;

namespace com.game.module.Guide.GuideLogic
{
	///登录奖励引导
	public class GuideLoginAward : GuideBase 
	{
		public GuideLoginAward() : base(){}
		
		///开始进行新手引导
		public override  void BeginGuide()
		{
			SetCurrentGuideButton(Singleton<MainTopRightView>.Instance.btnLoginReward, BeforeClickDenluButton);
			Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideLoginAward_100"));
		}

		public void BeforeClickDenluButton()
		{
			Singleton<GuideView>.Instance.CloseView();
			// This replaces any callback set earlier, so this guide's next step is what
			// ActivityView runs when it calls back.
			Singleton<ActivityView>.Instance.GuideAwardCallback = AfterOpenLoginAwardView;
		}
		

		///打开活动面板登录奖励界面
		public void AfterOpenLoginAwardView()
		{
			// If guideButton is still null when the view calls back, the guide ends without a
			// second hint.
			if (Singleton<ActivityView>.Instance.guideButton != null) 
			{
				SetCurrentGuideButton(Singleton<ActivityView>.Instance.guideButton, BeforeClickAcceptButton);
				Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideLoginAward_200"));
			}
		}

		private void BeforeClickAcceptButton()
		{
			Singleton<GuideView>.Instance.CloseView();
		}

		private void ClickCloseButton()
		{
			// This step is the same pattern applied to LoginAwardView: highlight btn_close with a
			// right-side hint, then close the hint on click.
			SetCurrentGuideButton(Singleton<LoginAwardView>.Instance.btn_close, BeforeClickCloseButton);
			Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideLoginAward_300"));
		}

		private void BeforeClickCloseButton()
		{
			Singleton<GuideView>.Instance.CloseView();
		}

	}
}

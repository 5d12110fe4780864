/*
 * Runs a three-step guide. It first highlights btnLilian on the main top-right view. Once
 * ExperienceView opens, it scrolls to the item whose id is 47 and highlights that item's btnUc. It
 * closes the hint when that button is clicked. Each step passes the next one to a click handler or
 * to a view hook, so the chain only moves on when that view reacts.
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

namespace com.game.module.Guide.GuideLogic
{
	///护身符引导
	public class GuideGuard : GuideBase 
	{
		public GuideGuard() : base(){}
		
		///开始进行新手引导
		public override  void BeginGuide()
		{
			SetCurrentGuideButton(Singleton<MainTopRightView>.Instance.btnLilian, BeforeClickMainViewRoleButton);
			Singleton<GuideView>.Instance.OpenRightGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideGuard_100"));	
		}

		private void BeforeClickMainViewRoleButton()
		{
			Singleton<GuideView>.Instance.CloseView();
			// The assignment replaces any delegate already set on the view. The 0.1 s timer runs
			// AfterExperienceView a moment after the view invokes this hook.
			Singleton<ExperienceView>.Instance.AfterOpenGuideDelegate = (() =>{
				vp_Timer.In(0.1f, AfterExperienceView);
			});
				
		}

		private void AfterExperienceView()
		{
			for (int i = 0; i < Singleton<ExperienceView>.Instance.items.Count; i++) 
			{
				// If no item has id 47, the guide stops here and shows no further hint.
				if (Singleton<ExperienceView>.Instance.items[i].id == 47) 
				{
					// The lambda captures the loop variable i. The break below leaves i at the
					// matching index, so the callback still reads the right item when CenterOnItem
					// calls it later.
					Singleton<ExperienceView>.Instance.CenterOnItem(Singleton<ExperienceView>.Instance.items[i], ()=>
					{
						SetCurrentGuideButton(Singleton<ExperienceView>.Instance.items[i].btnUc, BeforeClickActiveArenaButton);
						Singleton<GuideView>.Instance.OpenLeftGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideGuard_200"));
					});
					break;
				}
			}
		}

		private void BeforeClickActiveArenaButton()
		{
			Singleton<GuideView>.Instance.CloseView();
		}
	}
}

/*
 * Steers the player through four targets in order: btnYuanshen on the main bottom-right view, the
 * chkMedicine toggle in PracticeMainView, the button MedicineView's CheckGuideButton returns for
 * medicineType, and finally btn_absorb. SetMedicineType must run before BeginGuide, because both
 * the opening branch and the MedicineView lookup read medicineType. Each step hands the next one
 * to a click or toggle handler, or to a view's updateCallback, so the chain advances only when
 * those views fire.
 */
using com.game.module.test;
using com.game.module.main;
using com.game.manager;
using com.u3d.bases.display;
using UnityEngine;
using System;
using com.game.cmd;
using com.game.vo;
using com.game.module.effect;
using com.game.data;
using com.game.Public.Confirm;
using Object = UnityEngine.Object;
using com.game.module.PrimordialSpirit;
using Assets.Scripts.com.game.module.Alchemy.Medicine;

namespace com.game.module.Guide.GuideLogic
{
	///丹药引导
	public class GuideMedicine : GuideBase 
	{
		/// <summary>
		/// Stays 0 until SetMedicineType sets it. Only the value 1 can select the fly-button
		/// opening.
		/// </summary>
		private byte medicineType;
		public GuideMedicine() : base(){}

		///开始进行新手引导
		public override  void BeginGuide()
		{
			GuideOpenAlchemy();
		}



		///主界面右下角引导打开炼丹炉
		private void  GuideOpenAlchemy()
		{
			// The && short-circuits, so CheckFisrtTrigger is only called when medicineType is 1.
			// With type 1 and a true check, the button's open status is refreshed and a fly-button
			// hint is shown. Any other type, for example 2 or the default 0, gets the plain down
			// hint on the same button.
			if (medicineType == 1&&GuideManager.Instance.CheckFisrtTrigger()) 
			{
				Singleton<MainBottomRightView>.Instance.UpdateButtonOpenStatus(Singleton<MainBottomRightView>.Instance.btnYuanshen);
				SetCurrentGuideButton(Singleton<MainBottomRightView>.Instance.btnYuanshen, BeforeClickMainViewRoleButton);
				Singleton<GuideView>.Instance.OpenFlyButtonGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideMedicine_100"), true);
			} 
			else 
			{   
				SetCurrentGuideButton(Singleton<MainBottomRightView>.Instance.btnYuanshen, BeforeClickMainViewRoleButton);
				Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideMedicine_200"));

			}
		}
		
		private void BeforeClickMainViewRoleButton()
		{
			Singleton<GuideView>.Instance.CloseView();
			// Assigning replaces any earlier callback, so AfterOpenPracticeView runs the next time
			// PracticeMainView invokes it.
			Singleton<PracticeMainView>.Instance.updateCallback = AfterOpenPracticeView;

		}
		
		private void AfterOpenPracticeView()
		{
			// If the toggle is already on, the toggle hint is skipped and the guide waits directly
			// for MedicineView's callback.
			if (! Singleton<PracticeMainView>.Instance.chkMedicine.value) 
			{   
				SetCurrentGuideToggle(Singleton<PracticeMainView>.Instance.chkMedicine, AfterClickMedicineButton);
				Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideMedicine_300"));
			} 
			else 
			{
				Singleton<MedicineView>.Instance.updateCallback = ()=>{
					vp_Timer.In(0.1f, AfterOpenMedicineView);
				};
			}
		}

		public void AfterClickMedicineButton()
		{
			// The handler removes itself from the toggle first, so later toggle changes do not
			// rerun this step.
			RemoveToggleDelegate(Singleton<PracticeMainView>.Instance.chkMedicine, AfterClickMedicineButton);
			Singleton<GuideView>.Instance.CloseView();
			Singleton<MedicineView>.Instance.updateCallback = ()=>{
				// The 0.1 s delay runs AfterOpenMedicineView a moment after MedicineView fires its
				// callback.
				vp_Timer.In(0.1f, AfterOpenMedicineView);
			};
		}
		
		public void AfterOpenMedicineView()
		{
			Button btn = Singleton<MedicineView>.Instance.CheckGuideButton(medicineType);
			// A null result from CheckGuideButton for this medicineType ends the guide with no
			// further hint.
			if (btn != null)  
			{
				SetCurrentGuideButton(btn, BeforeClickLeftButton);
				Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideMedicine_400"));
			}
		}

		
		private void BeforeClickLeftButton()
		{
			Singleton<GuideView>.Instance.CloseView();
			// If btn_absorb is disabled, the guide ends once the previous hint closes.
			if(Singleton<MedicineView>.Instance.btn_absorb.isEnabled)
			{
				SetCurrentGuideButton(Singleton<MedicineView>.Instance.btn_absorb, BeforeClickAbsorbButton);
				Singleton<GuideView>.Instance.OpenDownGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideMedicine_500"));
			}
		}

		
		private void BeforeClickAbsorbButton()
		{
			Singleton<GuideView>.Instance.CloseView();
		}
		
		private void AfterOpenConfirmView()
		{
			SetCurrentGuideButton(ConfirmMgr.Instance.CurrentConfirmView.btnOk, ()=>{
				Singleton<GuideView>.Instance.CloseView();
				// Once OK is clicked, the hint closes and the follow-up runs after 0.8 s.
				vp_Timer.In(0.8f, BeforeClickOkButton);
			});
			Singleton<GuideView>.Instance.OpenUpGuide(CurrentGuideButton.transform, LanguageManager.GetWord("GuideMedicine_600"));
		}
		
		private void BeforeClickOkButton()
		{
		}
		
		private void BeforeClickCloseButton()
		{
			Singleton<GuideView>.Instance.CloseView();
		}

		public void SetMedicineType(byte type)
		{
			medicineType = type;
		}
	}
}

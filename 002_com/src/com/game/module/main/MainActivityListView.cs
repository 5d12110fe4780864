/*
 * Shows a small grid of feature buttons on the main screen and opens the matching screen when one
 * is clicked. Init registers the activity entries and wires the template button and the
 * background. openActivityView or openBenefitView then fills the grid from one of the two key
 * lists, cloning the template when more buttons are needed. Each button's GameObject name is set
 * to its key, and the click handler switches on that name, closes other views, opens the target
 * screen and then closes this one.
 */
using System.Collections.Generic;
using com.game.module.DailyGoal;
using com.game.module.LoginAward;
using com.game.module.test;
using UnityEngine;

namespace com.game.module.main
{
	public class MainActivityListView : BaseView<MainActivityListView>
	{
		private GameObject btnObj;

		/// <summary>
		/// Each group keeps three collections keyed alike: the list fixes display order, and the
		/// dictionaries give each key's background and name images.
		/// </summary>
		List<string> activityFuncNames = new List<string>();
		Dictionary<string, string> activityBgImages = new Dictionary<string, string>();
		Dictionary<string, string> activityNameImages = new Dictionary<string, string>();

		List<string> benefitFuncNames = new List<string>();
		Dictionary<string, string> benefitBgImages = new Dictionary<string, string>();
		Dictionary<string, string> benefitNameImages = new Dictionary<string, string>();

		List<Button> activityButtons;

		public override ViewLayer layerType
		{
			get { return ViewLayer.NoneLayer; }
		}

		protected override void Init()
		{
			// Registration order here is the grid order; registering the same key twice makes
			// Dictionary.Add throw.
			SetActivityImage("wxt", "icon_fyb", "wangxiantai");
			SetActivityImage("dzfc", "icon_dzfc", "douzhanfachang");
			SetActivityImage("dmdb", "icon_dzfc", "douzhanfachang");
			initView();
		}
		private void SetActivityImage(string key, string bgImage, string nameImage)
		{
			activityFuncNames.Add(key);
			activityBgImages.Add(key, bgImage);
			activityNameImages.Add(key, nameImage);
		}
		private void SetBenefitImage(string key, string bgImage, string nameImage)
		{
			benefitFuncNames.Add(key);
			benefitBgImages.Add(key, bgImage);
			benefitNameImages.Add(key, nameImage);
		}

		void initView()
		{
			activityButtons = new List<Button>();

			btnObj = FindChild("btn_qiandao");
			Button btn_qiandao = btnObj.GetComponent<Button>();
			activityButtons.Add(btn_qiandao);
			// The template button is the first pooled button and the source of every clone, so
			// initView must run before setItems.
			btn_qiandao.onClick = activityItemOnClick;

			FindInChild<UIWidgetContainer>("background").onClick += tipbgOnClick;
		}

		void activityItemOnClick(GameObject go)
		{
			ViewManager.CloseAllView(false, null);
			// A name that matches no case still closes all views and this one, without opening any
			// screen.
			switch (go.name)
			{
				case "mrfl":
					DailyGoalView.Instance.OpenView();
					break;
				case "qd":
					// Opening the login-award screen depends on
					// OpenLevelLimitManager.CheckOpenState(16, true); if that check fails, nothing
					// opens, but the views still close.
					if (OpenLevelLimitManager.CheckOpenState(16, true))
					{
						LoginAwardView.Instance.OpenView();
					};
					break;
				case "dljl":
					//活动
					Com.Game.Module.Activity.ActivityView.Instance.OpenView();
					break;
				case "dzfc":
					//冒险
					Com.Game.Module.Adventure.AdventureView.Instance.OpenView();
					break;
				case "youjian":
					Mail.MailView.Instance.OpenView();
					break;
				case "fyb":
					Com.Game.Module.Arena.ArenaView.Instance.OpenArenaMainView();
					break;
				case "phb":
					Com.Game.Module.TopList.TopListView.Instance.OpenView();
					break;
				case "wxt":
					Com.Game.Module.ClimbTower.ClimbTowerView.Instance.OpenView(false);
					break;
				case "dmdb":
					Com.Game.Module.Exploration.ExplorationControl.Instance.OpenView();
					break;
			}
			CloseView();
		}

		public void openBenefitView()
		{
			setItems(benefitFuncNames, benefitBgImages, benefitNameImages);
		}

		public void openActivityView()
		{
			setItems(activityFuncNames, activityBgImages, activityNameImages);
		}

		void setItems(List<string> FuncNames, Dictionary<string, string> bgImages, Dictionary<string, string> nameImages)
		{
			OpenView();
			// Buttons are never destroyed, so the pool only grows to the largest list shown;
			// surplus buttons are hidden instead. An empty list hides every button.
			int exitButtonNum = activityButtons.Count;
			int activityNum = FuncNames.Count;
			//判断是否需要增加按钮
			for (int i = 0; i < activityNum - exitButtonNum; i++)
			{
				// Clones get the template's parent and an identity local transform; their grid
				// place and name are set in the loop below.
				GameObject addbutton = UnityEngine.Object.Instantiate(btnObj) as GameObject;
				addbutton.gameObject.name = btnObj.gameObject.name;
				addbutton.transform.parent = btnObj.transform.parent.transform;
				addbutton.transform.localPosition = Vector3.zero;
				addbutton.transform.localRotation = Quaternion.identity;
				addbutton.transform.localScale = Vector3.one;
				NGUITools.SetLayer(addbutton, LayerMask.NameToLayer("NGUI"));

				Button view = addbutton.GetComponent<Button>();
				view.onClick = activityItemOnClick;
				activityButtons.Add(view);
			}

			for (int i = 0; i < activityButtons.Count; i++)
			{
				if (i < activityNum)
				{
					string key = FuncNames[i];

					activityButtons[i].SetActive(true);
					activityButtons[i].gameObject.name = key;
					// Three buttons per row: index 4 gives column 1, row 1, which places it at
					// (-10, -11.5, 0).
					int x = i % 3;
					int y = i / 3;
					activityButtons[i].gameObject.transform.localPosition = new Vector3(-90 + x * 80, 88.5f - y * 100, 0);
					// The two sprite names are built from the background name with the suffixes _2
					// and _1.
					Singleton<MainView>.Instance.SetFuncIcon(activityButtons[i], bgImages[key] + "_2", bgImages[key] + "_1", nameImages[key]);
				}
				else
				{
					activityButtons[i].SetActive(false);
				}
			}
		}

		void tipbgOnClick(GameObject go)
		{
			CloseView();
		}
		public Button GetGuideButton(string name)
		{
			for (int i = 0; i < activityButtons.Count; i++)
			{
				// Buttons are matched by the key name set in setItems, and hidden ones are
				// skipped, so a key that belongs to the list not shown returns null.
				if (activityButtons[i].name == name && activityButtons[i].gameObject.activeInHierarchy == true)
				{
					return activityButtons[i];
				}
			}
			return null;
		}
	}
}

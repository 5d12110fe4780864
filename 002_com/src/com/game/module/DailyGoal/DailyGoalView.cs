/*
 * Shows a two-tab panel of daily goals and grow goals, drawn from data held by the DailyGoalMode
 * singleton and redrawn whenever that mode raises dataUpdated. Init binds the widgets and collects
 * the grow rows. The tab toggles go through TabViewOnClick to setClickNavState, which either
 * requests a missing list from the server or draws the cached one. UpdateHandle sends each update
 * code to the drawer of the active tab. UpdateInfo and UpdateGrowInfo clear the other tab's rows
 * by calling each other with null, and both tabs share one grid, one "none" placeholder and one
 * experience-claim row.
 */
using System;
using System.Collections.Generic;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.Public.Confirm;
using com.game.utils;
using com.game.vo;
using Com.Game.Module.CommonNewItemsAlert;
using Com.Game.Module.Manager;
using Com.Game.Module.Waiting;
using PCustomDataType;
using UnityEngine;
namespace com.game.module.DailyGoal
{
	public class DailyGoalView : BaseView<DailyGoalView>
	{
		public override string url
		{
			get
			{
				return "UI/DailyGoal/DailyGoalView.assetbundle";
			}
		}
		public override ViewLayer layerType
		{
			get
			{
				return ViewLayer.MiddleLayer;
			}
		}
		public override ViewType viewType
		{
			get
			{
				return ViewType.CityView;
			}
		}
		public override int panelID
		{
			get
			{
				return 24;
			}
		}
		public override bool isDestroy
		{
			get
			{
				return true;
			}
		}
		private GameObject item;
		/// <summary>
		/// Daily rows keyed by goal id, built once by the first non-null UpdateInfo from the static
		/// daily goal table.
		/// </summary>
		private Dictionary<byte, DailyGoalObj> items;
		private UIGrid grid;
		/// <summary>
		/// Grow rows: the prebuilt "grow0", "grow1"... children found in Init, extended with clones
		/// of the template row when the server sends more tasks.
		/// </summary>
		private List<GrowGoalObj> growItems;
		/// <summary>
		/// Button the guide should point at, chosen anew by each UpdateInfo; null when no row
		/// qualifies.
		/// </summary>
		public Button guideButton;
		public EventDelegate.Callback GuideAwardCallback;
		public EventDelegate.Callback GuideRewardCallback;
		public Button btnClose;
		public Button btnRewardOk;
		/// <summary>
		/// Active tab; UpdateHandle ignores updates that belong to the other tab.
		/// </summary>
		public DailyGoalView.NAVIGATION_TYPE currentClickNavID = DailyGoalView.NAVIGATION_TYPE.NAV_DAILY_GOAL;
		private GameObject getExpObj;
		private GameObject noneObj;
		public UIToggle chkDaily;
		private UIToggle chkGrow;
		/// <summary>
		/// When true, the next UpdateInfo targets visible go buttons instead of join buttons and
		/// hides rows without a visible go button; that call resets it to false.
		/// </summary>
		public bool bGuideGo = false;
		protected override void Init()
		{
			// The experience-claim row is itself a grid child, so showing or hiding it changes the
			// layout and is followed by grid.Reposition.
			this.getExpObj = NGUITools.FindChild(this.gameObject, "contents/grid/0");
			this.getExpObj.SetActive(false);
			this.InitGetExp(this.getExpObj);
			this.chkDaily = this.FindInChild<UIToggle>("BG/function/chb_menu_daily");
			this.chkGrow = this.FindInChild<UIToggle>("BG/function/chb_menu_grow");
			this.grid = NGUITools.FindInChild<UIGrid>(this.gameObject, "contents/grid");
			// After each reposition the scroll view is reset so the list starts from the top
			// again.
			this.grid.onReposition = new UIGrid.OnReposition(NGUITools.FindInChild<UIScrollView>(this.gameObject, "contents").ResetPosition);
			this.btnClose = NGUITools.FindInChild<Button>(this.gameObject, "btn_close");
			this.btnClose.onClick = new UIWidgetContainer.VoidDelegate(this.tw);
			// Template row, kept hidden; clones are parented beside it under the grid.
			this.item = NGUITools.FindChild(this.gameObject, "contents/grid/item");
			this.item.SetActive(false);
			this.items = new Dictionary<byte, DailyGoalObj>();
			this.noneObj = base.FindChild("none");
			this.noneObj.SetActive(false);
			this.growItems = new List<GrowGoalObj>();
			this.chkDaily.value = true;
			this.chkGrow.value = false;
			EventDelegate.Add(this.chkDaily.onChange, new EventDelegate.Callback(this.TabViewOnClick));
			EventDelegate.Add(this.chkGrow.onChange, new EventDelegate.Callback(this.TabViewOnClick));
			NGUITools.FindChild(this.chkDaily.gameObject, "tips").SetActive(false);
			// Collects consecutively numbered children until the first missing name, so a gap in
			// the numbering ends the scan there.
			int num = 0;
			GameObject gameObject = NGUITools.FindChild(this.grid.gameObject, "grow" + num);
			while (gameObject != null)
			{
				GrowGoalObj item = new GrowGoalObj(gameObject);
				this.growItems.Add(item);
				num++;
				gameObject = NGUITools.FindChild(this.grid.gameObject, "grow" + num);
			}
		}
		private void InitGetExp(GameObject obj)
		{
			NGUITools.FindInChild<UILabel>(obj, "reward").text = LanguageManager.GetWord("DailyGoalView_300") + Singleton<DailyGoalMode>.Instance.GetExp_Exp;
			UISprite component = NGUITools.FindInChild<UISprite>(obj, "item/icon");
			component.atlas = Singleton<AtlasManager>.Instance.GetAtlas("CommonIcon");
			component.spriteName = string.Format("{0}", 900120);
			Button component2 = NGUITools.FindInChild<Button>(obj, "btn_haf");
			component2.label.text = Singleton<DailyGoalMode>.Instance.GetExp_Coin.ToString();
			component2.onClick = delegate(GameObject o)
			{
				this.OnGetExp(1);
			};
			Button component3 = NGUITools.FindInChild<Button>(obj, "btn_all");
			component3.label.text = Singleton<DailyGoalMode>.Instance.GetExp_Diam.ToString();
			component3.onClick = delegate(GameObject o)
			{
				this.OnGetExp(2);
			};
		}
		/// <summary>
		/// Type 1 pays the coin price for half the stored experience, type 2 pays the diamond price
		/// for all of it; the request is sent only after the player confirms. The half uses integer
		/// division, so 301 experience shows as 150.
		/// </summary>
		private void OnGetExp(byte type)
		{
			string arg = null;
			string arg2 = null;
			if (type == 2)
			{
				arg = string.Format("[03cc04]{0}[-]", Singleton<DailyGoalMode>.Instance.GetExp_Diam) + LanguageManager.GetWord("DailyGoalView_400");
				arg2 = string.Format("[ff7616]{0}[-]", Singleton<DailyGoalMode>.Instance.GetExp_Exp) + "(100%)";
			}
			else
			{
				arg = string.Format("[03cc04]{0}[-]", Singleton<DailyGoalMode>.Instance.GetExp_Coin) + LanguageManager.GetWord("DailyGoalView_500");
				arg2 = string.Format("[ff7616]{0}[-]", Singleton<DailyGoalMode>.Instance.GetExp_Exp / 2u) + "(50%)";
			}
			ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("DailyGoalView_600"), arg, arg2), "OK_CANCEL", delegate
			{
				Singleton<DailyGoalMode>.Instance.GetExp(type);
			}, NGUIText.Alignment.Automatic);
		}
		/// <summary>
		/// Restores the tab from currentClickNavID, so setting that field before opening lands the
		/// view on the grow tab.
		/// </summary>
		protected override void HandleAfterOpenView()
		{
			if (this.currentClickNavID == DailyGoalView.NAVIGATION_TYPE.NAV_DAILY_GOAL)
			{
				this.chkDaily.startsActive = true;
				this.chkDaily.value = true;
			}
			else
			{
				this.chkGrow.startsActive = true;
				this.chkGrow.value = true;
			}
		}
		/// <summary>
		/// Paired with CancelUpdateHandler; both wrap the same method, so the removal matches the
		/// addition.
		/// </summary>
		public override void RegisterUpdateHandler()
		{
			Singleton<DailyGoalMode>.Instance.dataUpdated += new DataUpateHandler(this.UpdateHandle);
		}
		public override void CancelUpdateHandler()
		{
			Singleton<DailyGoalMode>.Instance.dataUpdated -= new DataUpateHandler(this.UpdateHandle);
		}
		/// <summary>
		/// Update codes as handled here: 1 list changed, 2 reward claimed, 5 experience claimed for
		/// the daily tab; 3 list changed, 4 reward claimed for the grow tab.
		/// </summary>
		private void UpdateHandle(object sender, int type)
		{
			if (this.currentClickNavID == DailyGoalView.NAVIGATION_TYPE.NAV_DAILY_GOAL)
			{
				if (type == 1)
				{
					this.UpdateInfo(Singleton<DailyGoalMode>.Instance.dailyGoalList);
				}
				else if (type == 2)
				{
					this.UpdateReward(Singleton<DailyGoalMode>.Instance.RewardId);
				}
				else if (type == 5)
				{
					this.getExpObj.SetActive(false);
					this.grid.Reposition();
				}
			}
			else if (this.currentClickNavID == DailyGoalView.NAVIGATION_TYPE.NAV_GROW_GOAL)
			{
				if (type == 3)
				{
					this.UpdateGrowInfo(Singleton<DailyGoalMode>.Instance.growTaskList);
				}
				else if (type == 4)
				{
					this.UpdateGrowReward(Singleton<DailyGoalMode>.Instance.GrowRewardId);
				}
			}
		}
		/// <summary>
		/// onChange can fire for both toggles when the selection flips, so only the toggle that
		/// turned on acts; the one turning off leaves flag false and nothing is redrawn.
		/// </summary>
		private void TabViewOnClick()
		{
			bool flag = false;
			UIToggle current = UIToggle.current;
			if (object.Equals(current, this.chkDaily))
			{
				if (UIToggle.current.value)
				{
					this.currentClickNavID = DailyGoalView.NAVIGATION_TYPE.NAV_DAILY_GOAL;
					flag = true;
					// The experience row shows only on the daily tab and only while the stored
					// experience amount is nonzero.
					this.getExpObj.SetActive(Singleton<DailyGoalMode>.Instance.GetExp_Exp != 0u);
				}
			}
			else if (object.Equals(current, this.chkGrow) && UIToggle.current.value)
			{
				this.currentClickNavID = DailyGoalView.NAVIGATION_TYPE.NAV_GROW_GOAL;
				flag = true;
				this.getExpObj.SetActive(false);
			}
			if (flag)
			{
				this.setClickNavState(this.currentClickNavID);
			}
		}
		private void setClickNavState(DailyGoalView.NAVIGATION_TYPE type)
		{
			switch (type)
			{
			case DailyGoalView.NAVIGATION_TYPE.NAV_DAILY_GOAL:
				this.chkDaily.value = true;
				// A null list means nothing is loaded yet; the server reply is expected to come
				// back through dataUpdated and UpdateHandle.
				if (Singleton<DailyGoalMode>.Instance.dailyGoalList == null)
				{
					Singleton<DailyGoalMode>.Instance.GetInfoFromSever();
				}
				else
				{
					this.UpdateInfo(Singleton<DailyGoalMode>.Instance.dailyGoalList);
				}
				break;
			case DailyGoalView.NAVIGATION_TYPE.NAV_GROW_GOAL:
				this.chkGrow.value = true;
				if (Singleton<DailyGoalMode>.Instance.growTaskList == null)
				{
					Singleton<DailyGoalMode>.Instance.GetGrowInfoFromSever();
				}
				else
				{
					this.UpdateGrowInfo(Singleton<DailyGoalMode>.Instance.growTaskList);
				}
				break;
			}
		}
		private void UpdateInfo(List<PDailyGoal> DgList)
		{
			// The tab's tip marker shows when the mode flags it or while the experience row is
			// visible.
			NGUITools.FindChild(this.chkDaily.gameObject, "tips").SetActive(Singleton<DailyGoalMode>.Instance.ShowTipsDaily || this.getExpObj.activeInHierarchy);
			// A null list hides every daily row and shows the placeholder; UpdateGrowInfo relies
			// on this to clear the daily tab.
			if (DgList == null)
			{
				foreach (DailyGoalObj current in this.items.Values)
				{
					current.SetActive(false);
				}
				this.noneObj.SetActive(true);
				return;
			}
			// Rows are built once from the static table, skipping ids 17 and 18; each id is cast
			// to byte to key the dictionary.
			if (this.items == null || this.items.Count <= 0)
			{
				this.items = new Dictionary<byte, DailyGoalObj>();
				List<SysDailyGoalVo> dailyGoalVoList = BaseDataMgr.instance.GetDailyGoalVoList();
				foreach (SysDailyGoalVo current2 in dailyGoalVoList)
				{
					if (current2.id != 17L && current2.id != 18L)
					{
						GameObject gameObject = NGUITools.AddChild(this.item.transform.parent.gameObject, this.item);
						gameObject.SetActive(false);
						DailyGoalObj value = new DailyGoalObj(gameObject, current2);
						this.items.Add((byte)current2.id, value);
					}
				}
			}
			// Clears the grow rows; with a null argument UpdateGrowInfo returns before calling
			// back into this method, so the two never recurse.
			this.UpdateGrowInfo(null);
			// Current server time as an HHmm integer, for example 14:05 becomes 1405, compared
			// against each row's start and end times.
			float severTime = this.GetSeverTime(ServerTime.Instance.Timestamp);
			bool flag = false;
			DailyGoalObj dailyGoalObj = null;
			this.guideButton = null;
			// First pass: flag becomes true if any row with a non-negative start is open now;
			// otherwise dailyGoalObj ends as the row with the earliest start still ahead. At 1300
			// with rows 1200-1230, 1800 and 2000 it picks the 1800 row.
			foreach (DailyGoalObj current3 in this.items.Values)
			{
				if (current3.startTime >= 0f)
				{
					if (current3.startTime <= severTime && current3.endTime >= severTime)
					{
						flag = true;
						break;
					}
					if (dailyGoalObj == null || dailyGoalObj.startTime > current3.startTime)
					{
						if (current3.startTime > severTime)
						{
							dailyGoalObj = current3;
						}
					}
				}
			}
			// Stays true, keeping the placeholder shown, unless some row ends up visible.
			bool active = true;
			// Sentinel larger than any expected row name, so the first qualifying row always wins
			// the comparison.
			float num = 10000000f;
			foreach (PDailyGoal current4 in DgList)
			{
				if (this.items.ContainsKey(current4.id))
				{
					DailyGoalObj dailyGoalObj2 = this.items[current4.id];
					dailyGoalObj2.Update(current4, severTime);
					// When no row is open now, the next upcoming row is forced visible.
					if (!flag && dailyGoalObj2 == dailyGoalObj)
					{
						dailyGoalObj2.SetActive(true);
					}
					if (dailyGoalObj2.item.activeSelf)
					{
						active = false;
					}
					// The guide target is the qualifying row whose name parses to the smallest
					// integer; int.Parse throws if a row name is not numeric.
					if (!this.bGuideGo && dailyGoalObj2.join.gameObject.activeInHierarchy && num > (float)int.Parse(dailyGoalObj2.item.name))
					{
						num = (float)int.Parse(dailyGoalObj2.item.name);
						this.guideButton = dailyGoalObj2.join;
					}
					if (this.bGuideGo && dailyGoalObj2.btnGo.gameObject.activeInHierarchy && num > (float)int.Parse(dailyGoalObj2.item.name))
					{
						num = (float)int.Parse(dailyGoalObj2.item.name);
						this.guideButton = dailyGoalObj2.btnGo;
					}
					if (this.bGuideGo && !dailyGoalObj2.btnGo.gameObject.activeInHierarchy)
					{
						dailyGoalObj2.SetActive(false);
					}
				}
			}
			this.noneObj.SetActive(active);
			this.grid.Reposition();
			// The guide callback runs once, after the grid has been laid out, and is then cleared.
			if (this.GuideAwardCallback != null)
			{
				this.GuideAwardCallback();
				this.GuideAwardCallback = null;
			}
			this.bGuideGo = false;
		}
		/// <summary>
		/// For a known id the row is hidden, its cached entry set to state 2 so later redraws
		/// agree, and the reward popup is shown; any id then triggers a redraw.
		/// </summary>
		private void UpdateReward(byte id)
		{
			if (this.items.ContainsKey(id))
			{
				DailyGoalObj dailyGoalObj = this.items[id];
				dailyGoalObj.SetActive(false);
				foreach (PDailyGoal current in Singleton<DailyGoalMode>.Instance.dailyGoalList)
				{
					if (current.id == (int)id)
					{
						current.state = 2;
						break;
					}
				}
				uint num;
				uint num2;
				DailyGoalObj.getReward(id, out num, out num2);
				Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(num, num2);
				Singleton<CommonNewItemsAlertView>.Instance.addComplete();
			}
			this.UpdateInfo(Singleton<DailyGoalMode>.Instance.dailyGoalList);
		}
		/// <summary>
		/// Non-null input first clears the daily rows (which shows the placeholder) and only then
		/// sets the placeholder from the task count, so this order decides what is shown.
		/// </summary>
		private void UpdateGrowInfo(List<PGrowTask> DgList)
		{
			if (DgList == null)
			{
				foreach (GrowGoalObj current in this.growItems)
				{
					current.SetActive(false);
				}
				this.noneObj.SetActive(true);
				return;
			}
			this.UpdateInfo(null);
			int count = this.growItems.Count;
			int count2 = DgList.Count;
			this.noneObj.SetActive(count2 == 0);
			// Adds only the shortfall: 3 rows and 5 tasks clone 2 more. Rows are never removed,
			// only hidden.
			for (int i = 0; i < count2 - count; i++)
			{
				GameObject gameObject = NGUITools.AddChild(this.item.transform.parent.gameObject, this.item);
				gameObject.SetActive(false);
				GrowGoalObj item = new GrowGoalObj(gameObject);
				this.growItems.Add(item);
			}
			for (int j = 0; j < this.growItems.Count; j++)
			{
				if (j < count2)
				{
					this.growItems[j].SetActive(true);
					this.growItems[j].Update(DgList[j]);
				}
				else
				{
					this.growItems[j].SetActive(false);
				}
			}
			this.grid.Reposition();
		}
		private void UpdateGrowReward(uint id)
		{
			for (int i = 0; i < this.growItems.Count; i++)
			{
				GrowGoalObj growGoalObj = this.growItems[i];
				if ((long)growGoalObj.growGoal.id == id)
				{
					uint id2;
					uint count;
					growGoalObj.getReward(id, out id2, out count);
					Singleton<CommonNewItemsAlertView>.Instance.setTitle(string.Format(LanguageManager.GetWord("DailyGoalView_200"), growGoalObj.growGoal.name));
					Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(id2, count);
					Singleton<CommonNewItemsAlertView>.Instance.addComplete();
					break;
				}
			}
			// The grow list is redrawn here only when the claimed task's table entry has next
			// equal to 0.
			SysGrowTaskVo dataById = BaseDataMgr.instance.GetDataById<SysGrowTaskVo>(id);
			if (dataById.next == 0)
			{
				this.UpdateGrowInfo(Singleton<DailyGoalMode>.Instance.growTaskList);
			}
		}
		/// <summary>
		/// Hour times 100 plus minutes, so the result falls between 0 and 2359.
		/// </summary>
		public int GetSeverTime(int t)
		{
			DateTime time = TimeUtil.GetTime(t);
			int num = int.Parse(string.Format("{0:HH}", time));
			return num * 100 + int.Parse(string.Format("{0:mm}", time));
		}
		/// <summary>
		/// Close button handler.
		/// </summary>
		private void tw(GameObject obj)
		{
			base.CloseView();
		}
		public enum NAVIGATION_TYPE
		{
			NAV_DAILY_GOAL = 1,
			NAV_GROW_GOAL = 2
		}
	}
}

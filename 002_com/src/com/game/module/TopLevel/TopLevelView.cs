/*
 * Shows the top-level skill panel, where four tabs each list the skills of one subtype and labels
 * show the top level and the spent and remaining points. Opening the view requests fresh data
 * through TopLevelControl.ReqInfo and keeps WaitingView up until the Update_Info event arrives;
 * until then isDataInit blocks list building. Later TopLevelMode events update single items in
 * place through itemViewDic, which maps each shown skill id to its item view, and every event
 * recounts the points.
 */
using com.game.data;
using com.game.Public.Confirm;
using com.game.Public.Rules;
using com.game.module.test;
using com.game.Public.Message;
using com.game.module.TopLevel.view;
using com.game.vo;
using System.Collections.Generic;
using com.game.manager;
using Com.Game.Module.Manager;
using Com.Game.Module.Waiting;


namespace com.game.module.TopLevel
{
	public class TopLevelView : BaseView<TopLevelView>
	{
		public UILabel lab_level;
		public UILabel lab_PointUsed;
		public Button btn_reset;

		public ItemAsynCreater skillList;

		public UILabel lab_Point;

		private List<UIToggle> tabList = new List<UIToggle>();

		public Button btn_close;
		UIWidgetContainer lab_rule;
		private int currType;
		private bool isDataInit;
		private int resetPoint;
		private int pointMax;

		Dictionary<uint, TopLevelItemView> itemViewDic = new Dictionary<uint, TopLevelItemView>();

		public TopLevelView()
		{

		}

		public override string url
		{
			get { return "UI/TopLevel/TopLevel.assetbundle"; }
		}

		public override bool isDestroy
		{
			get
			{
				return true;
			}
		}

		public override ViewLayer layerType
		{
			get { return ViewLayer.MiddleLayer; }
		}

		public override void CloseView()
		{
			base.CloseView();
		}

		protected override void Init()
		{
			lab_level = FindInChild<UILabel>("lab_level");
			lab_PointUsed = FindInChild<UILabel>("lab_PointUsed");
			btn_reset = FindInChild<Button>("btn_reset");

			skillList = FindChild("skillList").AddComponent<ItemAsynCreater>();
			skillList.itemTemplete = FindChild("skillList/item");

			lab_Point = FindInChild<UILabel>("lab_Point");

			lab_rule = FindInChild<UIWidgetContainer>("lab_rule");
			lab_rule.onClick = (go) =>
			{
                RulesView.instance.ShowWindow(126, null);
			};

			btn_close = FindInChild<Button>("btn_close");
			btn_close.onClick = (go) =>
			{
				CloseView();
			};
			tabList.Add(FindInChild<UIToggle>("function/1"));
			tabList.Add(FindInChild<UIToggle>("function/2"));
			tabList.Add(FindInChild<UIToggle>("function/3"));
			tabList.Add(FindInChild<UIToggle>("function/4"));
			for (int i = 0; i < tabList.Count; i++)
			{
				tabList[i].onStateChange = OnTabChange;
			}
			// Selecting the first tab may fire OnTabChange before any data exists. In that case
			// ResetSkillList returns early, and the Update_Info handler builds the list for
			// currType once the data arrives.
			tabList[0].value = true;
			btn_reset.onClick = (go) =>
			{
				ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("TopLevelView_100"), "OK_CANCEL", () =>
				{
					TopLevelControl.Instance.ReqResetPoint(0);
				}, NGUIText.Alignment.Automatic);
			};
		}


		protected override void HandleAfterOpenView()
		{
			isDataInit = false;
			WaitingView.Instance.OpenView();
			TopLevelControl.Instance.ReqInfo();

			lab_level.text = MeVo.instance.TopLevel + LanguageManager.GetWord("TopLevelView_200"); ;
			// Counts from whatever TopLevelMode holds now, before the reply arrives; Update_Info
			// counts again.
			CountTopPoint();
		}

		protected override void HandleBeforeCloseView()
		{

		}

		public override void RegisterUpdateHandler()
		{
			TopLevelMode.Instance.dataUpdatedWithParam += DataHandler;
		}

		public override void CancelUpdateHandler()
		{
			TopLevelMode.Instance.dataUpdatedWithParam -= DataHandler;
		}

		private void DataHandler(object sender, int code, object param)
		{
			switch (code)
			{
				case TopLevelMode.Update_Info:
					WaitingView.Instance.CloseView();
					isDataInit = true;
					// currType stays 0 until a tab has been selected, and until then there is no
					// list to build.
					if (currType > 0)
					{
						ResetSkillList(currType);
					}
					CountTopPoint();
					break;
				case TopLevelMode.Update_Skill_Active:
					// The activated skill must be in itemViewDic, that is, shown in the current
					// tab, or the lookup throws.
					var item = itemViewDic[(uint)param];
					item.UpdateActive();
					CountTopPoint();
					break;
				case TopLevelMode.Update_Skill_Upgrade:
					Proto.RoleUpgradeTopSkillMsg_3_54 msg = param as Proto.RoleUpgradeTopSkillMsg_3_54;
					// Mirrors the re-keying in TopLevelControl: the item found under the old id is
					// rebound to the new skill data and moved to the new key.
					var itemView = itemViewDic[msg.skillId];
					itemView.SetInfo(BaseDataMgr.instance.GetSysSkillBaseVo(msg.newSkillId));
					itemViewDic.Remove(msg.skillId);
					itemViewDic[msg.newSkillId] = itemView;
					CountTopPoint();
					break;
				case TopLevelMode.Update_Reset_Point:
					// Every pooled item is refreshed, hidden ones included, since a reset changes
					// every skill's state.
					foreach (var go in skillList.itemList)
					{
						go.GetComponent<TopLevelItemView>().UpdateActive();
					}
					CountTopPoint();
					break;
			}
		}





		private void OnTabChange(bool state)
		{
			if (state)
			{
				// The toggle's name is parsed as the subtype, so toggle names must be integers.
				// Reselecting the current tab does nothing.
				int type = int.Parse(UIToggle.current.name);
				if (currType == type)
				{
					return;
				}
				currType = type;
				ResetSkillList(type);
			}

		}

		private void ResetSkillList(int subType)
		{
			if (!isDataInit)
			{
				return;
			}
			// Items are pooled: all are hidden, then reused by index, and new ones are added only
			// when the list is longer than the pool. With 5 pooled items and 3 skills, the first 3
			// are rebound and shown and the last 2 stay hidden.
			itemViewDic.Clear();
			foreach (var item in skillList.itemList)
			{
				item.SetActive(false);
			}
			var list = TopLevelMode.Instance.GetSkillListBySubType(subType);
			for (int i = 0; i < list.Count; i++)
			{
				TopLevelItemView temp;
				if (skillList.itemList.Count > i)
				{
					temp = skillList.itemList[i].GetComponent<TopLevelItemView>();
					temp.gameObject.SetActive(true);
				}
				else
				{
					temp = skillList.Add<TopLevelItemView>();
				}
				temp.SetInfo(list[i]);
				itemViewDic[(uint)list[i].id] = temp;
			}
			skillList.Reposition();
		}

		private void CountTopPoint()
		{
			// Points come from the levels from the start level up. At top level 85, pointMax is 85
			// - 80 + 1 = 6. If the active skills cost 2 and 3, resetPoint is 5 and the label shows
			// 1/6.
			pointMax = (int)MeVo.instance.TopLevel - TopLevelMode.TopLevelStart + 1;
			resetPoint = 0;
			foreach (var v in TopLevelMode.Instance.skillStateList.Values)
			{
			    var vo = BaseDataMgr.instance.GetSysSkillBaseVo(v.skillId);
				if (v.isActive )
				{
					resetPoint += vo.point;
				}
			}
			UpdateTopPointText();
		}

		private void UpdateTopPointText()
		{
			lab_Point.text = LanguageManager.GetWord("TopLevelView_300") + (pointMax - resetPoint) + "/" + pointMax;
			lab_PointUsed.text = LanguageManager.GetWord("TopLevelView_400") + resetPoint;
		}

		public override void Destroy()
		{

		}
	}
}

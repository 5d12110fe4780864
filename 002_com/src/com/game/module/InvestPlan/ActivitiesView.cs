/*
 * Shows one recharge or spending activity: its time span, its description, a target value, a
 * button that leads to the pay page or the item shop, and a grid of reward rows. OpenView(ushort)
 * stores the activity id. HandleAfterOpenView then finds the matching PPayActivityInfo in
 * InvestPlanMode.ActivitiesData, fills the labels according to the activity type and rebuilds the
 * rows as ActivitiesItem objects. While registered, DataUpdated listens to InvestPlanMode and
 * passes each reward result to the row it concerns. Row objects are reused across opens and hidden
 * when not needed.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.utils;
using PCustomDataType;
using com.game.module.Mall;
using com.game.manager;
using com.game.Public.Message;

namespace com.game.module.InvestPlan{
	public class ActivitiesView : BaseView<ActivitiesView> {
		
		public enum ActivitiesType {
			LeiJiChongZhi=1,	//累计充值
			DanBiChongZhi=2,	//单笔充值
			LeiJiXiaoFei=3,	//累计消费
			MeiRiLeiJiXiaoFei=4,	//每日累计消费
			MeiRiLeiJiChongZhi=5,	//每日累计充值
			LianXuChongZhi=6,	//连续充值
			MeiRiDanBiChongZhi=7,	//每日单笔充值
			DanBiChongZhiChongFu=8,    //单笔充值重复
			MeiRiDanBiChongZhiChongFu=9,   //每日单笔充值重复
		}

		/// <summary>
		/// Id of the activity to show; OpenView(ushort) sets it before HandleAfterOpenView looks
		/// the activity up.
		/// </summary>
		private ushort activitiesId;
		private PPayActivityInfo activityInfo;
		
		private UILabel labDesc;
		private UILabel labTime;
		private UILabel labValue;
		private Button btnGoTo;

		
		private UIGrid grid;
		private GameObject itemMode;
		/// <summary>
		/// Rows built on the last open, keyed by each reward entry's index so DataUpdated can find
		/// the row a reward result belongs to; cleared at the start of every open.
		/// </summary>
		private Dictionary<byte,ActivitiesItem> items;
		
		public ActivitiesView(){
		}
		
		public override ViewLayer layerType{
			get{ return ViewLayer.NoneLayer;}
		}

		public override bool isDestroy{
			get{ return false;}
		}
		
		protected override void Init (){
			items = new Dictionary<byte, ActivitiesItem>();
			
			labDesc = FindInChild<UILabel>("info");
			labTime = FindInChild<UILabel>("time");
			labValue = FindInChild<UILabel>("value");
			btnGoTo = FindInChild<Button>("btn_go");
			grid = FindInChild<UIGrid>("items/grid");
			// Row prototype: the grid child named "0", cloned when the data has more entries than
			// the grid has children.
			itemMode = FindChild("items/grid/0");
			
			// After each Reposition the scroll view is reset, so the list starts from its
			// beginning.
			grid.onReposition = FindInChild<UIScrollView>("items").ResetPosition;
		}
		
		protected override void HandleAfterOpenView (){
			items.Clear();
			// Picks the activity whose id matches; if none matches, activityInfo keeps the value
			// from an earlier open.
			foreach (PPayActivityInfo info in Singleton<InvestPlanMode>.Instance.ActivitiesData) {
				if(info.id==activitiesId){
					activityInfo = info;
					break;
				}
			}
			// A start and end of both zero take a fixed wording in place of a date range.
			if(activityInfo.startTime==0&&activityInfo.endTime==0) {
				labTime.text = LanguageManager.GetWord("ActivitiesView_100")+LanguageManager.GetWord("ActivitiesView_1400");
			} else {
				labTime.text = LanguageManager.GetWord("ActivitiesView_100")+TimeUtil.GetTimemmddHhmm(activityInfo.startTime) +"—"+TimeUtil.GetTimemmddHhmm(activityInfo.endTime);
			}
			labDesc.text = activityInfo.desc;
			ActivitiesType activitiesType = (ActivitiesType)activityInfo.type;
			// Recharge types point the button to the mall's pay page, and the two consumption
			// types point it to the CHOUSHANG item shop; a type outside the enum matches no case
			// and leaves labValue and the button unchanged.
			switch(activitiesType){
			// Single-recharge types have no target amount, so the value label is cleared.
			case ActivitiesType.DanBiChongZhi:
			case ActivitiesType.MeiRiDanBiChongZhi:
				labValue.text = null;
				btnGoTo.label.text = LanguageManager.GetWord("ActivitiesView_200");
				btnGoTo.onClick = delegate(GameObject obj) {
					Singleton<MallMainView>.Instance.OpenView(MallMainView.OpenType.Pay);
				};
				break;
			case ActivitiesType.LeiJiChongZhi:
				labValue.text = LanguageManager.GetWord("ActivitiesView_300")+activityInfo.value;
				btnGoTo.label.text = LanguageManager.GetWord("ActivitiesView_400");
				btnGoTo.onClick = delegate(GameObject obj) {
					Singleton<MallMainView>.Instance.OpenView(MallMainView.OpenType.Pay);
				};
				break;
			case ActivitiesType.LeiJiXiaoFei:
				labValue.text = LanguageManager.GetWord("ActivitiesView_500")+activityInfo.value;
				btnGoTo.label.text = LanguageManager.GetWord("ActivitiesView_600");
				btnGoTo.onClick = delegate(GameObject obj) {
					Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Item,com.game.consts.StoreShopConst.StoreType.CHOUSHANG);
				};
				break;
			case ActivitiesType.MeiRiLeiJiXiaoFei:
				labValue.text = LanguageManager.GetWord("ActivitiesView_700")+activityInfo.value;
				btnGoTo.label.text = LanguageManager.GetWord("ActivitiesView_800");
				btnGoTo.onClick = delegate(GameObject obj) {
					Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.Item,com.game.consts.StoreShopConst.StoreType.CHOUSHANG);
				};
				break;
			case ActivitiesType.MeiRiLeiJiChongZhi:
				labValue.text = LanguageManager.GetWord("ActivitiesView_900")+activityInfo.value;
				btnGoTo.label.text = LanguageManager.GetWord("ActivitiesView_1000");
				btnGoTo.onClick = delegate(GameObject obj) {
					Singleton<MallMainView>.Instance.OpenView(MallMainView.OpenType.Pay);
				};
				break;
			case ActivitiesType.LianXuChongZhi:
				// Consecutive recharge puts words on both sides of the value; the other types only
				// prefix it.
				labValue.text = LanguageManager.GetWord("ActivitiesView_1100")+activityInfo.value+LanguageManager.GetWord("ActivitiesView_1200");
				btnGoTo.label.text = LanguageManager.GetWord("ActivitiesView_1300");
				btnGoTo.onClick = delegate(GameObject obj) {
					Singleton<MallMainView>.Instance.OpenView(MallMainView.OpenType.Pay);
				};
				break;
			case ActivitiesType.DanBiChongZhiChongFu:
				labValue.text = string.Empty;
				btnGoTo.label.text = LanguageManager.GetWord("ActivitiesView_1500");
				btnGoTo.onClick = delegate(GameObject obj) {
					Singleton<MallMainView>.Instance.OpenView(MallMainView.OpenType.Pay);
				};
				break;
			case ActivitiesType.MeiRiDanBiChongZhiChongFu:
				labValue.text = string.Empty;
				btnGoTo.label.text = LanguageManager.GetWord("ActivitiesView_1600");
				btnGoTo.onClick = delegate(GameObject obj) {
					Singleton<MallMainView>.Instance.OpenView(MallMainView.OpenType.Pay);
				};
				break;
			}
			
			
			// Walks to the larger of the entry count and the existing rows. With 3 entries and 5
			// rows, rows 0-2 are filled and rows 3 and 4 hidden. With 6 entries and 4 rows, rows 4
			// and 5 are cloned from itemMode.
			int max = Mathf.Max(activityInfo.data.Count,grid.transform.childCount);
			for(int i=0;i<max;i++){
				if(i>=activityInfo.data.Count){
					grid.transform.FindChild(i.ToString()).gameObject.SetActive(false);
					continue;
				}
				Transform t = grid.transform.FindChild(i.ToString());
				if(t==null){
					t = NGUITools.AddChild(grid.gameObject,itemMode).transform;
				}
				// Rows are named by position, so the lookup by i.ToString() finds clones again on
				// the next open.
				t.name = i.ToString();
				t.gameObject.SetActive(true);
				// Each entry's index must be unique within the activity, since Dictionary.Add
				// rejects a repeated key.
				items.Add(activityInfo.data[i].index,new ActivitiesItem(t.gameObject,activityInfo.data[i],(ActivitiesType)activityInfo.type,activityInfo.id));
			}
			grid.Reposition();
		}
		
		public override void RegisterUpdateHandler (){
			Singleton<InvestPlanMode>.Instance.dataUpdated += DataUpdated;
		}
		
		public override void CancelUpdateHandler (){
			Singleton<InvestPlanMode>.Instance.dataUpdated -= DataUpdated;
		}
		
		/// <summary>
		/// Acts only on reward updates for this activity whose index has a row; that row then shows
		/// the result itself.
		/// </summary>
		public override void DataUpdated (object sender, int code){
			if(code==Singleton<InvestPlanMode>.Instance.UPDATE_ACTIVITIES_REWARD){
				if(activitiesId == Singleton<InvestPlanMode>.Instance.RewardId&&items.ContainsKey(Singleton<InvestPlanMode>.Instance.RewardIndex)){
					items[Singleton<InvestPlanMode>.Instance.RewardIndex].RewardOk();
				}
			}
		}
		
		/// <summary>
		/// When the view is already open, HandleAfterOpenView runs again and swaps the shown
		/// activity in place without reopening.
		/// </summary>
		public void OpenView(ushort id){
			activitiesId = id;
			if(!IsOpened){
				OpenView();
			} else {
				HandleAfterOpenView();
			}
		}
	}
}

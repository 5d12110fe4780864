/*
 * Shows one gift activity: its description, its time span and a list of HaoliItem rows.
 * OpenView(ushort) stores the id, and HandleAfterOpenView looks the PSuperGift up in
 * InvestPlanMode.HaoliInfo. It then splits subdesc into row names and fills a pool of rows cloned
 * from the grid's first child. Rows read activityInfo and activityNames back from this singleton.
 * When the model reports a gift reward for this activity, the matching row is redrawn and may show
 * the reward.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using com.game.utils;
using PCustomDataType;
using com.game.manager;

namespace com.game.module.InvestPlan{
	public class HaoliView : BaseView<HaoliView> {
		
		
		private ushort activitiesId;
		public PSuperGift activityInfo;
		/// <summary>
		/// Separator for subdesc; empty pieces are dropped, so "a||b" gives two names and index 2
		/// maps to "b".
		/// </summary>
		private char[] spl = new char[]{'|'};
		public string[] activityNames;

		private UILabel labDesc;
		private UILabel labTime;
		
		private UIGrid grid;
		private GameObject itemMode;
		private List<HaoliItem> haoliItems;
		
		public HaoliView(){
		}
		
		public override ViewLayer layerType{
			get{ return ViewLayer.NoneLayer;}
		}

		public override bool isDestroy{
			get{ return false;}
		}
		
		protected override void Init (){
			labDesc = FindInChild<UILabel>("info");
			labTime = FindInChild<UILabel>("time");
			grid = FindInChild<UIGrid>("items/grid");
			itemMode = FindChild("items/grid/0");
			grid.onReposition = FindInChild<UIScrollView>("items").ResetPosition;
		}
		
		protected override void HandleAfterOpenView (){
			foreach (PSuperGift info in Singleton<InvestPlanMode>.Instance.HaoliInfo) {
				if(info.id==activitiesId){
					activityInfo = info;
					activityNames = activityInfo.subdesc.Split(spl,System.StringSplitOptions.RemoveEmptyEntries);
					break;
				}
			}
			// Null only when no entry has ever matched; after that, a failed lookup leaves the
			// previous activity shown.
			if(activityInfo==null){
				return;
			}
			labDesc.text = activityInfo.desc;
			labTime.text = LanguageManager.GetWord("HaoliView_100") + TimeUtil.GetTimemmddHhmm(activityInfo.startTime) +"—"+TimeUtil.GetTimemmddHhmm(activityInfo.endTime);
			UpdateHaoliItems();
		}

		private void UpdateHaoliItems(){
			// The first call wraps the prototype row itself as row 0; later rows are clones of it.
			if(haoliItems==null){
				haoliItems = new List<HaoliItem>();
				HaoliItem haoliItem = new HaoliItem(itemMode);
				haoliItems.Add(haoliItem);
			}
			int num = haoliItems.Count;
			int needNum = activityInfo.data.Count;
			//需要的item的数目大于已有的item数目
			for(int i=0;i<needNum-num;i++){
				GameObject obj;
				obj = UnityEngine.Object.Instantiate(itemMode) as GameObject;
				HaoliItem haoliItem = new HaoliItem(obj);
				obj.name = itemMode.name;
				// Clones take the prototype's parent, a reset local transform and the NGUI layer,
				// so the grid lays them out like the original.
				obj.transform.parent = itemMode.transform.parent;
				obj.transform.localPosition = Vector3.zero;
				obj.transform.localRotation = Quaternion.identity;
				obj.transform.localScale = Vector3.one;
				NGUITools.SetLayer(obj, LayerMask.NameToLayer("NGUI"));
				haoliItems.Add(haoliItem);
			}
			for(int i=0;i<haoliItems.Count;i++){
				if(i<needNum){
					haoliItems[i].SetData(activityInfo.data[i]);
				}else{
					// Surplus rows are hidden rather than destroyed, so they can be reused on the
					// next open.
					haoliItems[i].item.SetActive(false);
				}
			}
			grid.Reposition();
		}
		
		public override void RegisterUpdateHandler (){
			Singleton<InvestPlanMode>.Instance.dataUpdated += DataUpdated;
		}
		
		public override void CancelUpdateHandler (){
			Singleton<InvestPlanMode>.Instance.dataUpdated -= DataUpdated;
		}
		
		public override void DataUpdated (object sender, int code){
			//豪礼领取
			if(code==Singleton<InvestPlanMode>.Instance.UPDATE_HAOLI_REWARD){
				if(activityInfo.type == Singleton<InvestPlanMode>.Instance.RewardHaoliType
				&& activitiesId == Singleton<InvestPlanMode>.Instance.RewardHaoliId ){
					for(int i=0;i<haoliItems.Count;i++){
						// Matches only visible rows, since hidden pooled rows can still hold data
						// from an earlier activity.
						if(haoliItems[i].item.activeSelf && haoliItems[i].giftData.index == Singleton<InvestPlanMode>.Instance.RewardHaoliIndex){
							//刷新条目
							haoliItems[i].SetData(haoliItems[i].giftData);
							//表现
							if(Singleton<InvestPlanMode>.Instance.IsRewardMode){
								// The alert appears only when the model is in reward mode;
								// otherwise the row is just redrawn.
								haoliItems[i].RewardOk();
							}
							break;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Always goes through the base OpenView, unlike ActivitiesView, which refreshes in place
		/// when it is already open.
		/// </summary>
		public void OpenView(ushort id){
			activitiesId = id;
			OpenView();
		}
	}
}

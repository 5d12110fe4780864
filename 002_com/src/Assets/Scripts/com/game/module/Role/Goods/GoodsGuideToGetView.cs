/*
 * Builds a popup that lists the places where one item can be obtained. OpenTheView stores the item
 * id and fills dictPanelGo from the item's guide table row before opening the view.
 * HandleAfterOpenView then either draws one row per entry through ShowThisView or shows the "none"
 * object. Each usable row's go button opens a guide panel and passes OpenShowBuyItemView as its
 * callback, and that callback uses the stored goodsId to open the mall buy view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Com.Game.Module.Role;
using com.game.consts;
using com.game.data;
using com.game.Public.Message;
using com.game.manager;
using com.game.vo;
using com.game.utils;
using com.game.module.test;
using com.game.module.Mall;
using com.game.module.SystemData;


namespace Assets.Scripts.com.game.module.Role.Goods {
    public class GoodsGuideToGetView : BaseView<GoodsGuideToGetView> {
		public override string url { get { return "UI/Bag/GoodsGuideToGetView.assetbundle"; } }
		
		public override ViewLayer layerType { get { return ViewLayer.TopUILabyer; } }
		
		public override bool isDestroy { get { return true; } }
		
		private UILabel msg;
		
		private GameObject mainObj;
		
		private GameObject showMsg;
		
		private GameObject[] showMsges;
		
		private string ItemName;
		
		private uint goodsId;
		
		/// <summary>
		/// Maps a guide entry id to its filled-star count. Each key is also used as a
		/// SysGuideLimitVo id, as a function-open id and as the panel id passed to
		/// OpenGoodsGuidePanel.
		/// </summary>
		Dictionary<int, int> dictPanelGo = new Dictionary<int, int>();
		protected override void Init() {
			
			msg = FindInChild<UILabel>("msg");
			
			mainObj = FindChild("main");
			
			showMsg = FindChild("main/showMsg");
			showMsg.SetActive(false);
			
			FindInChild<Button>("btn_close").onClick = (go) => {
				CloseView();
			};
		}
		

		protected override void HandleAfterOpenView() {
			if (dictPanelGo.Count > 0) {
				ShowThisView();
			} else {
				// With no usable entries, only the "none" object is shown and no rows are built.
				FindChild("none").SetActive(true);
			}
		}
		
		public void OpenTheView(uint goodsId) {
			this.goodsId = goodsId;
			// Cleared first so entries from the previously shown item do not carry over. It must
			// run before OpenView, because HandleAfterOpenView reads the filled dictionary.
			dictPanelGo.Clear();
			GetGoodsData(goodsId);
			OpenView();
		}
		
		private void GetGoodsData(uint goodsId) {
			SysGuideProduct data = BaseDataMgr.instance.GetDataById<SysGuideProduct>(goodsId);
			if (data != null) {
				string str = data.guide_to;
				// guide_to is read as flat pairs: each even position holds an entry id and the
				// next position holds its star count.
				int[] str1 = StringUtils.GetArrayStringToInt(str);
				List<int> lvlList = new List<int>();
				for (int i = 0; i < str1.Length; i += 2) {
					SysGuideLimitVo limitVo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)str1[i]);
					lvlList.Add(limitVo.lvl);
				}
				// Levels are sorted so entries are inserted in ascending level order. Each pass
				// takes the first open entry with that level that has not been added yet. Example:
				// entries A at level 10 and B at level 5 give [5, 10], so B is added before A.
				lvlList.Sort();
				
				for (int i = 0; i < lvlList.Count; i++) {
					for (int j = 0; j < str1.Length; j += 2) {
						
						SysGuideLimitVo limitVo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint)str1[j]);
						// Entries whose function is not open are skipped, so their level slot adds
						// nothing.
						if(GameConfig.isFuncOpen(str1[j]))
						{}
						else
						{continue;}
						
						if (lvlList[i] == limitVo.lvl && !dictPanelGo.ContainsKey(str1[j])) {
							dictPanelGo.Add(str1[j], str1[j + 1]);
							break;
						}
					}
				}
			}
			
			// Falls back to a localized placeholder name when the item has no SysItemVo row.
			SysItemVo itemVo = BaseDataMgr.instance.getGoodsVo(goodsId);
			if (itemVo == null) {
				ItemName = LanguageManager.GetWord("GoodsGuideToGetView_100");
			} else {
				ItemName = itemVo.name;
			}
		}
		
		private void ShowThisView() {
			msg.text = LanguageManager.GetWord("GoodsGuideToGetView_200") + (string.Format("[FFde00]{0}[-]", ItemName)) + LanguageManager.GetWord("GoodsGuideToGetView_300");
			// Rows are laid out in the dictionary's enumeration order, starting from the hidden
			// template's position.
			showMsges = new GameObject[dictPanelGo.Count];
			Vector3 localPosition = showMsg.transform.localPosition;
			
			int i = 0;
			foreach(KeyValuePair<int, int> item in dictPanelGo) {
				SysGuideLimitVo sysGuideLimmitVo = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(uint.Parse(item.Key.ToString()));
				// Copied into a loop-local variable so each button's click handler keeps its own
				// entry id.
				int panelId = item.Key;
				
				// Each row is a clone of the hidden showMsg template, parented under mainObj and
				// then made visible.
				showMsges[i] = NGUITools.AddChild(mainObj, showMsg);
				showMsges[i].transform.localPosition = localPosition;
				showMsges[i].SetActive(true); 
				
				showMsges[i].FindInChild<UILabel>("name").text = sysGuideLimmitVo.name;
				// Entries above the player's level get a red level label and a disabled go button.
				// They get no click handler.
				if (sysGuideLimmitVo.lvl > MeVo.instance.Level) {
					showMsges[i].FindInChild<UILabel>("lvl").text = "[db0d0d]Lv." + sysGuideLimmitVo.lvl + "[-]";
					showMsges[i].FindInChild<Button>("btn_go").isEnabled = false;
				} else {
					showMsges[i].FindInChild<UILabel>("lvl").text = "Lv." + sysGuideLimmitVo.lvl;
					showMsges[i].FindInChild<Button>("btn_go").onClick = (go) => {
						Singleton<CommonMode>.Instance.OpenGoodsGuidePanel(panelId, OpenShowBuyItemView);
					};
				}
				
				// The next row moves down by this row's name-label height plus 45. Example: from y
				// = 0 with a 30-pixel label, the next row sits at -75.
				localPosition.y = localPosition.y - showMsges[i].FindInChild<UILabel>("name").height - 45;
				
				// Fills the first item.Value of the five stars. A value of 3 shows stars 1 to 3 as
				// star04 and stars 4 and 5 as star03.
				for (int j = 1; j <= 5; j++) {
					showMsges[i].FindInChild<UISprite>("stars/" + j).spriteName = j <= item.Value ? "star04" : "star03";
				}
				i++;
			}
		}


		public void OpenShowBuyLimitView(){
			// Queries the limited-goods list with type 2 for the stored item.
			PCustomDataType.PLimitGoods pLimitGoods = Singleton<MallMode>.Instance.GetPLimitgoods(2, goodsId);
			// The player's vip must be strictly greater than vipLimit. Sale types 2 to 5 also need
			// a positive remaining count.
			if(pLimitGoods!=null&& MeVo.instance.vip > pLimitGoods.vipLimit){
				if(pLimitGoods.saleType == 2 || pLimitGoods.saleType ==3)
				{if(pLimitGoods.count <=0)return;}
				if(pLimitGoods.saleType == 4 || pLimitGoods.saleType ==5)
				{if(pLimitGoods.count <=0)return;}
				// A positive startTime turns on a sale window. Opening is refused before startTime
				// or after endTime, measured in server time.
				if(pLimitGoods.startTime >0){if(pLimitGoods.startTime>ServerTime.Instance.Timestamp||pLimitGoods.endTime<ServerTime.Instance.Timestamp)return;}
				 
				Singleton<MallView>.Instance.buyView.OpenView(pLimitGoods, 2);
			}
		}
		
		
		public void OpenShowBuyItemView() {
			// Queries with type 1 and opens the buy view only when a matching entry exists.
			PCustomDataType.PLimitGoods pLimitGoods= Singleton<MallMode>.Instance.GetPLimitgoods(1, goodsId);
			if(pLimitGoods!=null){
			Singleton<MallView>.Instance.buyView.OpenView(pLimitGoods, 1);
			}
		}
	}
}

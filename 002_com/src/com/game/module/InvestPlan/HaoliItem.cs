/*
 * Drives one row of the gift list in HaoliView. The constructor binds the row's labels, button and
 * four reward slots once, and SetData fills them from a PSuperGiftData. It reads the open
 * HaoliView singleton for the activity's buy type and entry names, so the rows depend on that
 * view's state. A click either starts a payment or asks InvestPlanControl for the reward, and
 * RewardOk shows the granted items.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using PCustomDataType;
using com.game.manager;
using com.game.consts;
using com.game.cmd;
using com.game.vo;
using com.game.module.Mall;
using com.game.Public.Message;

namespace com.game.module.InvestPlan{
	public class HaoliItem {

		public GameObject item;
		public PSuperGiftData giftData;

		private UILabel sellout;
		private Button btnGet;
		private UILabel labPrice;
		private UILabel labNumTip;
		private UILabel labName;
		private List<ItemContainer> rewardItems;
		/// <summary>
		/// Display name chosen in SetData, reused as the product name when paying.
		/// </summary>
		private string productName;


		public HaoliItem(GameObject obj){
			item =  obj;
			sellout = NGUITools.FindInChild<UILabel>(item,"sellout");
			labPrice = NGUITools.FindInChild<UILabel>(item,"value");
			labNumTip = NGUITools.FindInChild<UILabel>(item,"numtip");
			labName = NGUITools.FindInChild<UILabel>(item,"name");
			btnGet = NGUITools.FindInChild<Button>(item,"btn_get");
			rewardItems = new List<ItemContainer>();
			// Four fixed reward slots, item0 to item3; AddMissingComponent reuses an ItemContainer
			// that a cloned row already carries.
			for(int i=0;i<4;i++){
				ItemContainer container = NGUITools.FindChild(item,"item"+i).AddMissingComponent<ItemContainer>().initContainer();
				rewardItems.Add(container);
			}
			btnGet.onClick = GetOnClick;
		}
		
		/// <summary>
		/// Reads activityInfo and activityNames from the HaoliView singleton, so that view must set
		/// them before this runs.
		/// </summary>
		public void SetData(PSuperGiftData data){
			item.SetActive(true);
			giftData = data;
			if(Singleton<HaoliView>.Instance.activityInfo.type == InvestPlanMode.BUY_TYPE_DIAMAND){
				labPrice.text = data.value + LanguageManager.GetWord("HaoliItem_100");
			}else{
				labPrice.text = data.value + LanguageManager.GetWord("HaoliItem_200");
			}

			// Names are picked by 1-based entry index, so index 2 takes activityNames[1]; an index
			// past the end of the list falls back to a fixed word.
			if(Singleton<HaoliView>.Instance.activityNames.Length >= data.index){
				productName = Singleton<HaoliView>.Instance.activityNames[data.index-1];
			}else{
				productName = LanguageManager.GetWord("HaoliItem_300");
			}
			labName.text = productName;
			// Remaining purchases, floored at zero: a limit of 5 with a count of 2 gives 3, and
			// with a count of 7 gives 0.
			int num = Mathf.Max(0, data.limit-data.count);
			labNumTip.text = string.Format(LanguageManager.GetWord("HaoliItem_400"), data.vip, num, data.limit);
			// Green only while purchases remain and the player's VIP level meets the entry's
			// requirement.
			if(num>0 && MeVo.instance.vip >= data.vip){
				labNumTip.color = Color.green;
			}else{
				labNumTip.color = Color.red;
			}

			// Shows either the sold-out mark or the button, never both; when the button shows, its
			// label follows the entry's state.
			if(data.count>data.limit){
				NGUITools.SetActive(sellout, true);
				btnGet.SetActive(false);
			}else{
				NGUITools.SetActive(sellout, false);
				btnGet.SetActive(true);
				if(data.state == InvestPlanMode.STATE_CAN_BUY){
					btnGet.label.text = LanguageManager.GetWord("HaoliItem_500");
				}else{
					btnGet.label.text = LanguageManager.GetWord("HaoliItem_600");
				}
			}
			// Rewards past the fourth are not shown; with two rewards, slots 0 and 1 are filled
			// and slots 2 and 3 are hidden.
			for(int i=0;i<rewardItems.Count;i++){
				if(data.reward.Count>i){
					rewardItems[i].SetActive(true);
					rewardItems[i].setGoods(data.reward[i].key, 0, true);
					rewardItems[i].setItemCount(data.reward[i].val, true, false);
					rewardItems[i].updateGoodsSprite();
				}else{
					rewardItems[i].SetActive(false);
				}
			}
		}

		/// <summary>
		/// A buyable entry of pay type goes to payment, or shows an error once count has reached
		/// limit. Every other case asks the server for the reward and opens the waiting view, which
		/// Fun_29_32 closes when the reply arrives.
		/// </summary>
		private void GetOnClick(GameObject go){
			if(giftData.state==InvestPlanMode.STATE_CAN_BUY){
				if(Singleton<HaoliView>.Instance.activityInfo.type == InvestPlanMode.BUY_TYPE_PAY){
					if(giftData.count>=giftData.limit){
						MessageManager.ShowError(LanguageManager.GetWord("HaoliItem_700"));
					}else{
						GoToPay();
					}
				}else{
					Singleton<InvestPlanControl>.Instance.GetHaoliReward(Singleton<HaoliView>.Instance.activityInfo.id,giftData.index);
					Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.DelayOpenView(btnGet);
				}
			}else{
				Singleton<InvestPlanControl>.Instance.GetHaoliReward(Singleton<HaoliView>.Instance.activityInfo.id,giftData.index);
				Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.DelayOpenView(btnGet);
			}
		}
		
		private void GoToPay(){
			// The gift value is passed as both amount arguments, cast to int.
			Singleton<PayView>.Instance.GoToPay((int)giftData.value, (int)giftData.value, "1", productName, false);
		}

		//领取成功表现
		public void RewardOk(){
			// Runs when HaoliView reports this entry's reward in reward mode; each reward pair is
			// added to the shared new-items alert under this title.
			for(int i=0;i<giftData.reward.Count;i++){
				Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addOneGoods(giftData.reward[i].key, giftData.reward[i].val);
				Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.setTitle(LanguageManager.GetWord("HaoliItem_800"));
				Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete();
			}
		}
		
		//购买成功表现
		public void BuyOk(){
		}
	}
}

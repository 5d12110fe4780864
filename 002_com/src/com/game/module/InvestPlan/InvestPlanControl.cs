/*
 * Connects the investment plan, recharge activity, gift, share and ranking features to the server.
 * NetListener binds each reply command to a handler that reads the message from the stream and
 * forwards its fields to the InvestPlanMode singleton, or shows a result message or error. The
 * public request methods write a module 29 message with Module_29 and send it through
 * AppNet.gameNet, and their replies come back through those handlers. The purchase, plan reward
 * and gift reward handlers close the waiting view, which HaoliItem opens before a gift reward
 * request.
 */
using com.game.module.test;
using com.net.interfaces;
using Proto;
using com.game.manager;
using com.game.data;
using com.game.Public.Message;
using com.game.utils;

namespace com.game.module.InvestPlan{
	internal class InvestPlanControl : BaseControl<InvestPlanControl> {
		
		/// <summary>
		/// Name used in the purchase success message. It starts as a fixed word and is replaced by
		/// the plan title on each BuyInvestPlan call, so the reply names the last plan requested.
		/// </summary>
		private string buyPlanName = LanguageManager.GetWord("InvestPlanControl_800");
		
		public InvestPlanControl ()
		{
		}
		
		/// <summary>
		/// Each key is bound to the handler that decodes its reply; a key and its handler must stay
		/// paired, or a reply is read as the wrong message type.
		/// </summary>
		protected override void NetListener (){
			//计划信息
			AppNet.main.addCMD("7435", Fun_29_11);
			//购买计划
			AppNet.main.addCMD("7436", Fun_29_12);
			//领取计划奖励
			AppNet.main.addCMD("7437", Fun_29_13);
			//充值活动信息
			AppNet.main.addCMD("7438", Fun_29_14);
			//更新充值活动信息
			AppNet.main.addCMD("7439", Fun_29_15);
			//获得充值活动奖励
			AppNet.main.addCMD("7440", Fun_29_16);
			//获取豪礼列表
			AppNet.main.addCMD("7454", Fun_29_30);
			//更新豪礼信息
			AppNet.main.addCMD("7455", Fun_29_31);
			//领取豪礼奖励
			AppNet.main.addCMD("7456", Fun_29_32);
			//更新豪礼限制
			AppNet.main.addCMD("7457", Fun_29_33);
			//FB分享信息
			AppNet.main.addCMD("7461", Fun_29_37);
			//返回充值比拼排行榜
			AppNet.main.addCMD("7475", Fun_29_51);
		}

		/// <summary>
		/// Ranking reply: the list goes straight to the model.
		/// </summary>
		private void Fun_29_51(INetData data){
			GiftPayRankInfoMsg_29_51 msg = new GiftPayRankInfoMsg_29_51();
			msg.read(data.GetMemoryStream());
			Singleton<InvestPlanMode>.Instance.UpdatePayTopList(msg.list);
		}
		
		/// <summary>
		/// Plan info reply: isUpdate and info are handed to the model unchanged.
		/// </summary>
		public void Fun_29_11(INetData data){
			GiftInvestmentPlanInfoMsg_29_11 msg = new GiftInvestmentPlanInfoMsg_29_11();
			msg.read(data.GetMemoryStream());
			Singleton<InvestPlanMode>.Instance.UpdateInvestInfo(msg.isUpdate, msg.info);
		}

		/// <summary>
		/// Purchase reply: closes the waiting view first, then shows the error for a nonzero code
		/// or a success message built around buyPlanName.
		/// </summary>
		public void Fun_29_12(INetData data){
			GiftBuyInvestmentPlanMsg_29_12 msg = new GiftBuyInvestmentPlanMsg_29_12();
			msg.read(data.GetMemoryStream());
			Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
			if(msg.code!=0){
				ErrorCodeManager.ShowError(msg.code);
			}else{
				MessageManager.Show(LanguageManager.GetWord("InvestPlanControl_400")+buyPlanName+LanguageManager.GetWord("InvestPlanControl_500"), MessageManager.ShowType.NORMAL);
			}
		}

		/// <summary>
		/// Plan reward reply: on success the model is updated by plan id, and the message takes the
		/// title of the SysInvestmentVo row with that id.
		/// </summary>
		public void Fun_29_13(INetData data){
			GiftGetInvestmentPlanRewardMsg_29_13 msg = new GiftGetInvestmentPlanRewardMsg_29_13();
			msg.read(data.GetMemoryStream());
			Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
			if(msg.code!=0){
				ErrorCodeManager.ShowError(msg.code);
			}else{
				Singleton<InvestPlanMode>.Instance.UpdateInvestInfoByBuy(msg.id);
				string name = BaseDataMgr.instance.GetDataById<SysInvestmentVo>(msg.id).title;
				MessageManager.Show(LanguageManager.GetWord("InvestPlanControl_600")+name+LanguageManager.GetWord("InvestPlanControl_700"), MessageManager.ShowType.NORMAL);
			}
		}
		
		/// <summary>
		/// The full activity list goes to SetPayActivityInfo; single changes from the next handler
		/// go to UpdatePayActivityInfo.
		/// </summary>
		public void Fun_29_14(INetData data){
			GiftPayActivityInfoMsg_29_14 msg = new GiftPayActivityInfoMsg_29_14();
			msg.read(data.GetMemoryStream());
			Singleton<InvestPlanMode>.Instance.SetPayActivityInfo(msg.info);
		}
		
		public void Fun_29_15(INetData data){
			GiftUpdatePayActivityInfoMsg_29_15 msg = new GiftUpdatePayActivityInfoMsg_29_15();
			msg.read(data.GetMemoryStream());
			Singleton<InvestPlanMode>.Instance.UpdatePayActivityInfo(msg.info);
		}

		/// <summary>
		/// Activity reward reply: code 0 forwards the id and index to the model, and any other code
		/// only shows the error.
		/// </summary>
		public void Fun_29_16(INetData data){
			GiftGetPayActivityRewardMsg_29_16 msg = new GiftGetPayActivityRewardMsg_29_16();
			msg.read(data.GetMemoryStream());
			
			if(msg.code==0){
				Singleton<InvestPlanMode>.Instance.GetPayActivityReward(msg.id,msg.index);
			}else{
				ErrorCodeManager.ShowError(msg.code);
			}
		}
		
		/// <summary>
		/// Requests the reward of one activity entry; the reply arrives in Fun_29_16.
		/// </summary>
		public void GetActivitiesReward(uint id,byte index){
			System.IO.MemoryStream send = new System.IO.MemoryStream();
			Module_29.write_29_16(send, id, index);
			AppNet.gameNet.send(send,29,16);
		}
		
		/// <summary>
		/// These requests carry no payload beyond the command; their replies arrive through the
		/// handlers bound in NetListener.
		/// </summary>
		public void RequestActivitiesInfo(){
			System.IO.MemoryStream send = new System.IO.MemoryStream();
			Module_29.write_29_14(send);
			AppNet.gameNet.send(send,29,14);
		}
		
		public void RequestInvestPlanInfo(){
			System.IO.MemoryStream send = new System.IO.MemoryStream();
			Module_29.write_29_11(send);
			AppNet.gameNet.send(send,29,11);
		}
		
		public void BuyInvestPlan(ushort id){
			System.IO.MemoryStream send = new System.IO.MemoryStream();
			Module_29.write_29_12(send, id);
			AppNet.gameNet.send(send,29,12);
			// The title is looked up after sending, so a SysInvestmentVo row for id must exist for
			// Fun_29_12 to name the plan.
			buyPlanName = BaseDataMgr.instance.GetDataById<SysInvestmentVo>(id).title;
		}
		
		public void GetInvestPlanReward(ushort id){
			System.IO.MemoryStream send = new System.IO.MemoryStream();
			Module_29.write_29_13(send, id);
			AppNet.gameNet.send(send,29,13);
		}
		
		public void RequestHaoliInfo(){
			System.IO.MemoryStream send = new System.IO.MemoryStream();
			Module_29.write_29_30(send);
			AppNet.gameNet.send(send,29,30);
		}

		/// <summary>
		/// Sends a gift activity id and an entry index; the reply comes back through Fun_29_32.
		/// </summary>
		public void GetHaoliReward(uint id,byte index){
			System.IO.MemoryStream send = new System.IO.MemoryStream();
			Module_29.write_29_32(send, id, index);
			AppNet.gameNet.send(send,29,32);
		}

		public void Fun_29_30(INetData data){
			GiftSuperGiftInfoMsg_29_30 msg = new GiftSuperGiftInfoMsg_29_30();
			msg.read(data.GetMemoryStream());
			Singleton<InvestPlanMode>.Instance.UpdateHaoliList(msg.info);
		}
		
		/// <summary>
		/// Partial gift update: the count and state of one entry go to the model.
		/// </summary>
		public void Fun_29_31(INetData data){
			GiftUpdateSuperGiftInfoMsg_29_31 msg = new GiftUpdateSuperGiftInfoMsg_29_31();
			msg.read(data.GetMemoryStream());
			Singleton<InvestPlanMode>.Instance.UpdateHaoliInfo(msg.id, msg.index, msg.count, msg.state);
		}

		/// <summary>
		/// Gift reward reply: closes the waiting view opened by HaoliItem whatever the code, then
		/// forwards a successful id and index to the model or shows the error.
		/// </summary>
		public void Fun_29_32(INetData data){
			GiftGetSuperGiftRewardMsg_29_32 msg = new GiftGetSuperGiftRewardMsg_29_32();
			msg.read(data.GetMemoryStream());
			Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
			if(msg.code==0){
				Singleton<InvestPlanMode>.Instance.UpdateHaoliReward(msg.id, msg.index);
			}else{
				ErrorCodeManager.ShowError(msg.code);
			}
		}

		/// <summary>
		/// Limit update: the new data is handed to the model as it arrived.
		/// </summary>
		public void Fun_29_33(INetData data){
			GiftUpdateSuperGiftLimitMsg_29_33 msg = new GiftUpdateSuperGiftLimitMsg_29_33();
			msg.read(data.GetMemoryStream());
			Singleton<InvestPlanMode>.Instance.UpdateHaoliLimit(msg.data);
		}

		/// <summary>
		/// Share reward reply: on code 0 each granted item is added to the new-items alert, then
		/// the title is set and the alert completed once; a nonzero code shows nothing.
		/// </summary>
		void Fun_29_37(INetData data){
			GiftFbShareMsg_29_37 msg = new GiftFbShareMsg_29_37();
			msg.read(data.GetMemoryStream());
			if(msg.code == 0){
				for(int i=0;i<msg.goodsList.Count;i++){
					Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addOneGoods(msg.goodsList[i].key, msg.goodsList[i].val);
				}
				Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.setTitle(LanguageManager.GetWord("InvestPlanControl_300"));
				Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete();
			}
		}

		/// <summary>
		/// type is the only payload written; the reply arrives in Fun_29_37.
		/// </summary>
		public void GetFacebookReward(byte type){
			System.IO.MemoryStream send = new System.IO.MemoryStream();
			Module_29.write_29_37(send, type);
			AppNet.gameNet.send(send, 29, 37);
		}

		/// <summary>
		/// Asks for the recharge ranking; Fun_29_51 receives the reply.
		/// </summary>
		public void GetPayTopListInfo(){
			System.IO.MemoryStream send = new System.IO.MemoryStream();
			Module_29.write_29_51(send);
			AppNet.gameNet.send(send, 29, 51);
		}
	}
}

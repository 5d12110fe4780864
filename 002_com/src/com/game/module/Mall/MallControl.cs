/*
 * Network controller for the mall and payment features. NetListener binds server command ids to
 * handlers, asks IOSPaymentManager to send stored orders, and then requests limit info for types 1
 * and 3 plus goods codes. Each handler reads its message from the stream and passes the result on:
 * most go to MallMode, the Tencent reply to PayView, and order replies to platform or SDK
 * feedback. The iOS success reply removes its stored order. The class also sends the first-pay
 * info and reward requests and starts auto-pathing to an NPC shop.
 */
using Assets.Plugins.SDKManager;
using com.game.consts;
using com.game.Public.LocalVar;
using com.game.Public.Message;
using com.game.module.test;
using com.game.vo;
using com.net;
using com.net.interfaces;
using LitJson;
using PCustomDataType;
using Proto;
using System.IO;
using UnityEngine;

using Com.Game.Module.Waiting;
using com.game.autoroad;
using com.game.module.map;
using com.game.module.Store;

namespace com.game.module.Mall
{
	public class MallControl : BaseControl<MallControl>
	{
		public MallControl()
		{

		}

		/// <summary>
		/// 监听消息
		/// </summary>
		protected override void NetListener()
		{
			// Each string is the command id routed to the handler next to it.
			AppNet.main.addCMD("11521", Fun_45_1);
			AppNet.main.addCMD("11523", Fun_45_3);
			AppNet.main.addCMD("11525", Fun_45_5);
			AppNet.main.addCMD("11526", Fun_45_6);
			AppNet.main.addCMD("11527", Fun_45_7);
			AppNet.main.addCMD("11550", Fun_45_30);


			//竞技商店
			AppNet.main.addCMD("3841", Fun_15_1);
			AppNet.main.addCMD("3842", Fun_15_2);
			//获取首冲信息
			AppNet.main.addCMD("7433", Fun_29_9);
			//领取获取首充奖励
			AppNet.main.addCMD("7434", Fun_29_10);
			//google verify
			AppNet.main.addCMD("11551", Fun_45_31);
			//over iOS pay
			AppNet.main.addCMD("11552", Fun_45_32);
			AppNet.main.addCMD("11570", Fun_45_50);
			//向服务器发送订单
			IOSPaymentManager iosManager = IOSPaymentManager.Instance;
			// If there is no manager instance, no orders are sent.
			if (iosManager) iosManager.SendOrders();
			//快速购买信息
			Singleton<MallMode>.Instance.ApplyLimitInfo(1, true);
			Singleton<MallMode>.Instance.ApplyLimitInfo(3, true);
			Singleton<MallMode>.Instance.ApplyGoodsCode();
		}

		//function 15 1 竞技商店商品购买成功返回
		public void Fun_15_1(INetData data)
		{
			MallBuyGoodsMsg_15_1 msg = new MallBuyGoodsMsg_15_1();
			msg.read(data.GetMemoryStream());
			// Code 0 means success and updates MallMode; any other code only shows an error.
			if (msg.code == 0)
			{
				Singleton<MallMode>.Instance.updateBuyGoods(msg);
			}
			else
			{
				ErrorCodeManager.ShowError(msg.code);
			}
		}

		//function 15 2 竞技商店内容返回
		public void Fun_15_2(INetData data)
		{
			MallLimitInfoMsg_15_2 msg = new MallLimitInfoMsg_15_2();
			msg.read(data.GetMemoryStream());
			Singleton<MallMode>.Instance.updateLimitInfo(msg);
		}

		public void Fun_45_3(INetData data)
		{
			PayPayGoodsInfoMsg_45_3 msg = new PayPayGoodsInfoMsg_45_3();
			msg.read(data.GetMemoryStream());
			Singleton<MallMode>.Instance.updatePayInfo(msg);
		}

		/// <summary>
		///  (SC)iOS-内购-验证成功
		/// </summary>
		/// <param name="data"></param>
		public void Fun_45_1(INetData data)
		{
			PayIosVerifyMsg_45_1 msg = new PayIosVerifyMsg_45_1();
			msg.read(data.GetMemoryStream());
			// The only effect is clearing the stored Tencent_Pay_Need_Confirm flag when
			// GameConst.IsYingYongBao holds.
			if (GameConst.IsYingYongBao())
				LocalVarManager.SetBool("Tencent_Pay_Need_Confirm", false);
		}

		/// <summary>
		/// (SC)Gionee-通知客户端发起订单 
		/// </summary>
		/// <param name="data"></param>
		public void Fun_45_6(INetData data)
		{
			PayGioneePayOrderMsg_45_6 msg = new PayGioneePayOrderMsg_45_6();
			msg.read(data.GetMemoryStream());
			Singleton<MallMode>.Instance.GetPayOrderInfo(msg);
		}

		/// <summary>
		/// (SC)台版充值中心-通知客户端发起订单 
		/// </summary>
		/// <param name="data"></param>
		public void Fun_45_7(INetData data)
		{
			PayTwPayOrderMsg_45_7 msg = new PayTwPayOrderMsg_45_7();
			msg.read(data.GetMemoryStream());
			Debug.Log("45_7:" + msg.order);
			// An empty order is ignored; otherwise it is handed to PlatformInterface.payFeedback.
			if (!string.IsNullOrEmpty(msg.order))
			{
				PlatformInterface.payFeedback(msg.order);
			}

		}
        /// <summary>
        /// 腾讯支付回复
        /// </summary>
        /// <param name="data"></param>
        public void Fun_45_30(INetData data)
        {
            PayTencentPay2Msg_45_30 msg = new PayTencentPay2Msg_45_30();
            msg.read(data.GetMemoryStream());
			if (msg.code == 0)
            {
				// On success, the order id is cleared from PayView's Tencent orders.
				Singleton<PayView>.Instance.ClearTencentOrder(msg.orderId);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

		/// <summary>
		///  gp 充值
		/// </summary>
		/// <param name="data"></param>
		public void Fun_45_31(INetData data)
		{
			PayGpPayMsg_45_31 msg = new PayGpPayMsg_45_31();
			msg.read(data.GetMemoryStream());
			// The error is shown, but feedback is still sent for every code. The code goes as a
			// string, so success sends "code":"0" along with productId.
			if (msg.code != 0)
				ErrorCodeManager.ShowError(msg.code);
			JsonData json = new JsonData();
			json["productId"] = msg.productId;
			json["code"] = msg.code.ToString();
			Main.MySDKManager.PayFeedback(JsonMapper.ToJson(json));

		}

		/// <summary>
		///  (SC)首充标记
		/// </summary>
		/// <param name="data"></param>
		public void Fun_45_50(INetData data)
		{
			PayFirstPayFlagMsg_45_50 msg = new PayFirstPayFlagMsg_45_50();
			msg.read(data.GetMemoryStream());
			// Any nonzero flag counts as the first payment having been made.
			Singleton<MallMode>.Instance.haveFirstPay = !(msg.flag == 0);
		}

		/// <summary>
		/// (SC)充值码
		/// </summary>
		/// <param name="data"></param>
		public void Fun_45_5(INetData data)
		{
			PayPayCodeMsg_45_5 msg = new PayPayCodeMsg_45_5();
			msg.read(data.GetMemoryStream());
			Singleton<MallMode>.Instance.updateGoodsCode(msg.info1, msg.info2);
		}

		/// <summary>
		/// (SC)ios充值成功回调
		/// </summary>
		/// <param name="data"></param>
		private void Fun_45_32(INetData data)
		{
			PayTlSuccessOrderMsg_45_32 msg = new PayTlSuccessOrderMsg_45_32();
			msg.read(data.GetMemoryStream());
			IOSPaymentManager iosManager = IOSPaymentManager.Instance;
			// Removes the confirmed order from the manager's stored orders when a manager exists.
			if (iosManager) iosManager.RemoveOrder(msg.orderId);
		}

		/// <summary>
		/// 首冲信息
		/// </summary>
		/// <param name="data"></param>
		public void Fun_29_9(INetData data)
		{
			GiftFirstPayInfoMsg_29_9 msg = new GiftFirstPayInfoMsg_29_9();
			msg.read(data.GetMemoryStream());
			Singleton<MallMode>.Instance.updateFirstPayInfo(msg.type);
		}

		/// <summary>
		/// 获取首冲奖励
		/// </summary>
		/// <param name="data"></param>
		public void Fun_29_10(INetData data)
		{
			GiftGetFirstPayMsg_29_10 msg = new GiftGetFirstPayMsg_29_10();
			msg.read(data.GetMemoryStream());
			//关闭界面 关闭得太快看到等待界面闪一下，只能通过延迟关闭
			Singleton<WaitingView>.Instance.CloseView();
			// The waiting view is closed before the code check, so it closes on both success and
			// error.
			if (msg.code == 0)
			{
				Singleton<MallMode>.Instance.FirstPayRewardSucc();
			}
			else
			{
				ErrorCodeManager.ShowError(msg.code);
			}
		}

		/// <summary>
		/// 打开
		/// </summary>
		public void OpenView()
		{
			Singleton<MallMainView>.Instance.OpenView();
		}
		/// <summary>
		/// 请求首冲信息
		/// </summary>
		public void RequestFirstPayInfo()
		{
			MemoryStream stream = new MemoryStream();
			Module_29.write_29_9(stream);
			// Sent as module 29, function 9.
			AppNet.gameNet.send(stream, 29, 9);
		}

		/// <summary>
		/// 获得首冲奖励
		/// </summary>
		public void GetFirstPayReward()
		{
			MemoryStream stream = new MemoryStream();
			Module_29.write_29_10(stream);
			// Called from FirstPayView when the reward can be claimed; sent as module 29, function
			// 10.
			AppNet.gameNet.send(stream, 29, 10);
		}
		/// <summary>
		/// 自动寻路去开启Npc商店界面
		/// </summary>
		public void AutoRunOpenNpcShop()
		{
			//城外寻路
			if (MeVo.instance.mapId == 10001u)
			{
                com.u3d.bases.display.BaseDisplay dis = AppMap.Instance.GetNpc("100117");
                if(dis!=null)
                    AutoRoad.intance.moveTo(dis);
			}
			//城内寻路
			else
			{
                AutoRoad.intance.moveTo(new RunPathVo(10001u, 0f, 0f, "100117", "n"), null);
			}
		}	
	}
}

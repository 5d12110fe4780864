/*
 * Receives the activity and invitation-code messages from the server and passes their contents to
 * ActivityMode, which holds the state the views read. NetListener maps each command string to a
 * handler. Every handler builds its message type and fills it from the packet's memory stream. It
 * then either stores the data or, on a nonzero code, shows the error through ErrorCodeManager.
 * Handlers that answer a reward claim close WaitingView first, so the waiting overlay goes away
 * whether the claim succeeded or not.
 */
using Assets.Scripts.com.game.module.main;
using com.game;
using com.game.consts;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;
using Com.Game.Module.Waiting;
using Proto;

namespace Com.Game.Module.Activity
{
	public class ActivityControl : BaseControl<ActivityControl>
	{
		public bool isForceShow = false;

		/// <summary>
		/// Each command string is bound to exactly one handler, and each handler's suffix matches
		/// the message class it reads. A new message therefore needs both a handler and a line
		/// here.
		/// </summary>
		protected override void NetListener()
		{
			AppNet.main.addCMD("7424", Fun_29_0);
			AppNet.main.addCMD("7425", Fun_29_1);
			AppNet.main.addCMD("7429", Fun_29_5);
			AppNet.main.addCMD("7430", Fun_29_6);
			AppNet.main.addCMD("7431", Fun_29_7);
			AppNet.main.addCMD("7432", Fun_29_8);
			AppNet.main.addCMD("7444", Fun_29_20);
			AppNet.main.addCMD("7441", Fun_29_17);
			AppNet.main.addCMD("7463", Fun_29_39);
			AppNet.main.addCMD("7464", Fun_29_40);
			AppNet.main.addCMD("7465", Fun_29_41);
			AppNet.main.addCMD("7466", Fun_29_42);
			AppNet.main.addCMD("7467", Fun_29_43);
			AppNet.main.addCMD("7468", Fun_29_44);
			AppNet.main.addCMD("7469", Fun_29_45);
			AppNet.main.addCMD("7470", Fun_29_46);
			AppNet.main.addCMD("7471", Fun_29_47);

			AppNet.main.addCMD("22785", Fun_89_1);
			AppNet.main.addCMD("22786", Fun_89_2);
			AppNet.main.addCMD("22787", Fun_89_3);
			AppNet.main.addCMD("22788", Fun_89_4);
		}

		/// <summary>
		/// This handler only reports a failure code; on success ActivityMode is left unchanged.
		/// </summary>
		private void Fun_89_4(INetData data)
		{
			InviteCodeAckFriendMsg_89_4 message = new InviteCodeAckFriendMsg_89_4();
			message.read(data.GetMemoryStream());
			if (message.code != 0)
			{
				ErrorCodeManager.ShowError(message.code);
                return;
            }
        }

		private void Fun_89_3(INetData data)
		{
			InviteCodeGetRewardMsg_89_3 message = new InviteCodeGetRewardMsg_89_3();
			message.read(data.GetMemoryStream());
			if (message.code != 0)
			{
				ErrorCodeManager.ShowError(message.code);
				return;
			}
            // Only a successful claim passes the claimed target id on to ActivityMode.
            Singleton<ActivityMode>.Instance.UpdateInviteCodeGetReward(message.targetId);
		}

		private void Fun_89_2(INetData data)
		{
			InviteCodeTargetMsg_89_2 message = new InviteCodeTargetMsg_89_2();
			message.read(data.GetMemoryStream());
			Singleton<ActivityMode>.Instance.UpdateInviteCodeTarget(message.list);

		}
		private void Fun_89_1(INetData data)
		{
			InviteCodeInfoMsg_89_1 message = new InviteCodeInfoMsg_89_1();
			message.read(data.GetMemoryStream());
            Singleton<ActivityMode>.Instance.UpdateInvitationCode(message);
		}

		private void Fun_29_39(INetData data)
		{
			GiftQqInviteFriendMsg_29_39 message = new GiftQqInviteFriendMsg_29_39();
			message.read(data.GetMemoryStream());
            // The QQ invite data goes straight to QQInviteFriendView rather than through
            // ActivityMode.
            Singleton<QQInviteFriendView>.Instance.ShowInfo(message);

		}


		private void Fun_29_17(INetData data)
		{
			GiftWeixinGiftMsg_29_17 message = new GiftWeixinGiftMsg_29_17();
			message.read(data.GetMemoryStream());
			Singleton<ActivityMode>.Instance.UpdateWeixin(message);
		}

		private void Fun_29_0(INetData data)
		{
			GiftLoginGiftStatusMsg_29_0 message = new GiftLoginGiftStatusMsg_29_0();
			message.read(data.GetMemoryStream());
			Singleton<ActivityMode>.Instance.UpdateDayInfo(message);
		}

		private void Fun_29_1(INetData data)
		{
			GiftGetLoginGiftMsg_29_1 message = new GiftGetLoginGiftMsg_29_1();
			message.read(data.GetMemoryStream());
			Singleton<WaitingView>.Instance.CloseView();
			if (message.code == 0)
			{
				Singleton<ActivityMode>.Instance.UpdateAward(message);
			}
			else
			{
				ErrorCodeManager.ShowError(message.code);
			}
		}

		private void Fun_29_5(INetData data)
		{
			GiftOnlineGiftMsg_29_5 message = new GiftOnlineGiftMsg_29_5();
			message.read(data.GetMemoryStream());
			Singleton<ActivityMode>.Instance.UpdateOnlineGift(message);
		}

		private void Fun_29_6(INetData data)
		{
			GiftGetOnlineGiftMsg_29_6 message = new GiftGetOnlineGiftMsg_29_6();
			message.read(data.GetMemoryStream());
			Singleton<WaitingView>.Instance.CloseView();
			if (message.code == 0)
			{
				Singleton<ActivityMode>.Instance.UpdateGetOnlineGift(message);
			}
			else
			{
				ErrorCodeManager.ShowError(message.code);
			}
		}

		private void Fun_29_7(INetData data)
		{
			GiftLevelGiftMsg_29_7 message = new GiftLevelGiftMsg_29_7();
			message.read(data.GetMemoryStream());
			Singleton<ActivityMode>.Instance.UpdateLevelGiftInfo(message);
		}

		private void Fun_29_8(INetData data)
		{
			GiftGetLevelGiftMsg_29_8 message = new GiftGetLevelGiftMsg_29_8();
			message.read(data.GetMemoryStream());
			Singleton<WaitingView>.Instance.CloseView();
			if (message.code == 0)
			{
				Singleton<ActivityMode>.Instance.UpdateGetLevelGift(message);
			}
			else
			{
				ErrorCodeManager.ShowError(message.code);
			}
		}

		private void Fun_29_41(INetData data)
		{
			GiftFightpointGiftMsg_29_41 message = new GiftFightpointGiftMsg_29_41();
			message.read(data.GetMemoryStream());
			Singleton<ActivityMode>.Instance.UpdateZhanliGiftInfo(message);
		}

		private void Fun_29_42(INetData data)
		{
			GiftGetFightpointGiftMsg_29_42 message = new GiftGetFightpointGiftMsg_29_42();
			message.read(data.GetMemoryStream());
			Singleton<WaitingView>.Instance.CloseView();
			if (message.code == 0)
			{
				Singleton<ActivityMode>.Instance.UpdateGetZhanliGift(message);
			}
			else
			{
				ErrorCodeManager.ShowError(message.code);
			}
		}

		private void Fun_29_43(INetData data)
		{
			GiftFbShareStatusMsg_29_43 message = new GiftFbShareStatusMsg_29_43();
			message.read(data.GetMemoryStream());
			Singleton<ActivityMode>.Instance.UpdateFbShareInfo(message.status);
		}

		private void Fun_29_44(INetData data)
		{
			GiftFbInviteFriendMsg_29_44 message = new GiftFbInviteFriendMsg_29_44();
			message.read(data.GetMemoryStream());
			if (message.code == 0)
			{
				Singleton<ActivityMode>.Instance.RemoveInviteUsers(message.fbUidList);
			}
			else
			{
				// Code 0 removes only the listed ids, and code 2940 clears the whole invite list.
				// Any other nonzero code is ignored without a message.
				if (message.code == 2940)
				{
					Singleton<ActivityMode>.Instance.ClearInviteUsers();
				}
			}
		}

		private void Fun_29_45(INetData data)
		{
			GiftFbInviteGoodsInfoMsg_29_45 message = new GiftFbInviteGoodsInfoMsg_29_45();
			message.read(data.GetMemoryStream());
			Singleton<WaitingView>.Instance.CloseView();
			// The waiting overlay is closed and the invite goods info is stored without checking
			// any code.
			Singleton<ActivityMode>.Instance.UpdateFbInviteInfo(message);
		}

		private void Fun_29_46(INetData data)
		{
			GiftGetFbInviteRewardMsg_29_46 message = new GiftGetFbInviteRewardMsg_29_46();
			message.read(data.GetMemoryStream());
			Singleton<WaitingView>.Instance.CloseView();
			if (message.code != 0)
			{
				ErrorCodeManager.ShowError(message.code);
			}
			else
			{
				MessageManager.Show(LanguageManager.GetWord("ActivityControl_200"));
				Singleton<ActivityMode>.Instance.UpdateGetFbInviteReward(message.id);
			}
		}

		private void Fun_29_20(INetData data)
		{
			GiftIsTestModeMsg_29_20 message = new GiftIsTestModeMsg_29_20();
			message.read(data.GetMemoryStream());
			// The status flag is stored as is and is not announced through DataUpdate.
			Singleton<ActivityMode>.Instance.isTestMode = message.status;
		}

		private void Fun_29_40(INetData data)
		{
			GiftActivityNoticeMsg_29_40 message = new GiftActivityNoticeMsg_29_40();
			message.read(data.GetMemoryStream());

			// A type 1 notice is kept as gongGaoMsg and is always announced through DataUpdate(7);
			// isGongGao is set only when the notice has entries. A type 2 notice replaces
			// activityNoticeMode only when it is non-empty and differs from the stored one.
			if (message.type == 1)
			{
				Singleton<ActivityMode>.Instance.gongGaoMsg = message;
				if (message.info.Count >= 1)
				{
					Singleton<ActivityMode>.Instance.isGongGao = true;
				}
				Singleton<ActivityMode>.Instance.DataUpdate(7);
			}
			else if (message.type == 2 && message.info.Count > 0 && gongGaoIsEqual(message))
			{
				// Replacing a notice that already existed sets isForceShow; the first type 2
				// notice does not set it.
				if (Singleton<ActivityMode>.Instance.activityNoticeMode != null)
				{
					isForceShow = true;
				}
				Singleton<ActivityMode>.Instance.activityNoticeMode = message;
				if (message.info.Count >= 1)
				{
					Singleton<ActivityMode>.Instance.ShowGongGaoTips = true;
				}
			}
		}

		/// <summary>
		/// Returns true when there is no stored notice, when the entry counts differ, or when any
		/// entry's content differs. It returns false only when both lists match entry by entry. For
		/// example, stored [a, b] against incoming [a, c] gives true at index 1, while incoming [a,
		/// b] gives false.
		/// </summary>
		private bool gongGaoIsEqual(GiftActivityNoticeMsg_29_40 message)
		{
			if (Singleton<ActivityMode>.Instance.activityNoticeMode != null)
			{
				if (message.info.Count != Singleton<ActivityMode>.Instance.activityNoticeMode.info.Count)
				{
					return true;
				}
				// The counts are equal at this point, so indexing message.info with the stored
				// list's indices stays in range.
				for(int i = 0; i < Singleton<ActivityMode>.Instance.activityNoticeMode.info.Count; i++)
				{
					if (message.info[i].content != Singleton<ActivityMode>.Instance.activityNoticeMode.info[i].content)					
					{
						return true;
					}
				}
				return false;
			}
			return true;
		}


		/// <summary>
		/// Reports the account-binding reward state. On failure the error is shown and ActivityMode
		/// keeps its old state.
		/// </summary>
		private void Fun_29_47(INetData receiveData)
		{
			GiftSdkBindRewardMsg_29_47 message = new GiftSdkBindRewardMsg_29_47();
			message.read(receiveData.GetMemoryStream());
			if (message.code == 0)
			{
				Singleton<ActivityMode>.Instance.UpdateSDKBindRewardState(message.rewardState);
			}
			else
			{
				ErrorCodeManager.ShowError(message.code);
			}
		}
	}
}

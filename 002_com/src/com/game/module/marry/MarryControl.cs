/*
 * Client-side network handling for the marriage feature. NetListener registers one handler per
 * incoming command key, and each Fun_61_n handler reads its Proto message from the packet's memory
 * stream. Each handler then either shows an error through ErrorCodeManager, pops a localized
 * message, or passes the decoded fields to the MarryMode singleton, which holds the feature's
 * client state. The request methods at the bottom go the other way: they write arguments with
 * Module_61 into a new MemoryStream and send it as module 61 with a sub-command number. Replies
 * come back through the handlers. GetRoomInfo and Fun_61_6 rely on that order, because the request
 * opens a waiting view and only the reply closes it.
 */
using System.IO;
using com.game.data;
using com.game.manager;
using com.game.Public.Confirm;
using com.game.Public.Message;
using com.game.vo;
using com.game.module.test;
using com.game.utils;
using com.net.interfaces;
using Com.Game.Module.Waiting;
using Com.Game.Module.CommonNewItemsAlert;
using Proto;
using UnityEngine;
using com.u3d.bases.display.character;

namespace com.game.module.marry
{
    /// <summary>
    /// Singleton controller reached elsewhere as Singleton&lt;MarryControl&gt;.Instance, including
    /// from inside its own handlers and from MarryInvitePanel.
    /// </summary>
    public class MarryControl : BaseControl<MarryControl>
    {
		private static ClickCallback mComfireCallback;

		public MarryControl()
        {
        }
        /// <summary>
        /// Each key string equals 61 * 256 plus the handler's suffix, which is the sub-command
        /// number used by the matching send(stream, 61, n) calls below. For example, 15617 = 15616
        /// + 1 for CallPropose, and 15633 = 15616 + 17 for GetGuestList. Sub-commands 16 and 22 to
        /// 28 have no handler registered here.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD("15617", Fun_61_1);
            AppNet.main.addCMD("15618", Fun_61_2);
            AppNet.main.addCMD("15619", Fun_61_3);
            AppNet.main.addCMD("15620", Fun_61_4);
            AppNet.main.addCMD("15621", Fun_61_5);
            AppNet.main.addCMD("15622", Fun_61_6);
            AppNet.main.addCMD("15623", Fun_61_7);
            AppNet.main.addCMD("15624", Fun_61_8);
            AppNet.main.addCMD("15625", Fun_61_9);
            AppNet.main.addCMD("15626", Fun_61_10);
            AppNet.main.addCMD("15627", Fun_61_11);
            AppNet.main.addCMD("15628", Fun_61_12);
            AppNet.main.addCMD("15629", Fun_61_13);
            AppNet.main.addCMD("15630", Fun_61_14);
            AppNet.main.addCMD("15631", Fun_61_15);
            AppNet.main.addCMD("15633", Fun_61_17);
            AppNet.main.addCMD("15634", Fun_61_18);
            AppNet.main.addCMD("15635", Fun_61_19);
            AppNet.main.addCMD("15636", Fun_61_20);
            AppNet.main.addCMD("15637", Fun_61_21);
            AppNet.main.addCMD("15645", Fun_61_29);
            AppNet.main.addCMD("15646", Fun_61_30);
            AppNet.main.addCMD("15647", Fun_61_31);
            AppNet.main.addCMD("15648", Fun_61_32);
            AppNet.main.addCMD("15649", Fun_61_33);
            AppNet.main.addCMD("15650", Fun_61_34);
            AppNet.main.addCMD("15651", Fun_61_35);
            AppNet.main.addCMD("15652", Fun_61_36);
            AppNet.main.addCMD("15653", Fun_61_37);
            AppNet.main.addCMD("15654", Fun_61_38);
            AppNet.main.addCMD("15655", Fun_61_39);
        }
        /// <summary>
        /// Reply to CallPropose. A nonzero code is a server error id; the success notice appears
        /// only when code is 0.
        /// </summary>
        public void Fun_61_1(INetData data)
        {
            MarryProposeMsg_61_1 message = new MarryProposeMsg_61_1();
            message.read(data.GetMemoryStream());
            if (message.code != 0)
            {
                ErrorCodeManager.ShowError(message.code);
                return;
            }
            MessageManager.Show(LanguageManager.GetWord("MarryProposeView_300"));
        }
        /// <summary>
        /// Reply to CallDivorce. On success nothing is done here; only failures are handled.
        /// </summary>
        public void Fun_61_2(INetData data)
        {
            MarryDivorceMsg_61_2 message = new MarryDivorceMsg_61_2();
            message.read(data.GetMemoryStream());
            if (message.code != 0)
            {
                // Error 6120 is not shown as an error. Instead it opens an OK/Cancel prompt
                // offering a forced divorce. The cost shown is the first number parsed from the
                // diam field of price record 4508, wrapped in the [FED600]...[-] colour markup
                // used by the labels. Choosing OK resends the request through CallDivorce(true).
                if (message.code == 6120)
                {
                    SysPriceVo vo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4508);
                    // nums[0] is read without a length check, so the diam string must yield at
                    // least one integer.
                    int[] nums = StringUtils.GetArrayStringToInt(vo.diam);

                    ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("MarryControl_100"),
                                                                         ("[FED600]" + nums[0] + LanguageManager.GetWord("MarryControl_200") + "[-]")),
                                                        "OK_CANCEL", () =>
                                                        {
                                                            Singleton<MarryControl>.Instance.CallDivorce(true);
                                                        });
                }
                else
                {
                    ErrorCodeManager.ShowError(message.code);
                }
                return;
            }
        }
        /// <summary>
        /// Reply to AnwserRequest; only errors produce visible output.
        /// </summary>
        public void Fun_61_3(INetData data)
        {
            MarryAnwserRequestMsg_61_3 message = new MarryAnwserRequestMsg_61_3();
            message.read(data.GetMemoryStream());
            if (message.code != 0)
            {
                ErrorCodeManager.ShowError(message.code);
                return;
            }
        }
        /// <summary>
        /// Server push of a proposal or divorce-type request from another player. Type, name and
        /// role id are handed to MarryMode, which decides how to present it.
        /// </summary>
        public void Fun_61_4(INetData data)
        {
            MarryPushRequestMsg_61_4 message = new MarryPushRequestMsg_61_4();
            message.read(data.GetMemoryStream());
            Singleton<MarryMode>.Instance.OnPushRequest(message.type, message.name, message.roleId);
        }
        /// <summary>
        /// Push carrying the other player's answer, including isAgree, forwarded unchanged to
        /// MarryMode.
        /// </summary>
        public void Fun_61_5(INetData data)
        {
            MarryPushAnwserMsg_61_5 message = new MarryPushAnwserMsg_61_5();
            message.read(data.GetMemoryStream());
            Singleton<MarryMode>.Instance.MarryPushAnwser(message.type, message.roleId, message.name, message.isAgree);
        }
        /// <summary>
        /// Reply to GetRoomInfo. The waiting view opened by that request is closed before the room
        /// list is applied.
        /// </summary>
        public void Fun_61_6(INetData data)
        {
            MarryRoomInfoMsg_61_6 message = new MarryRoomInfoMsg_61_6();
            message.read(data.GetMemoryStream());
            Singleton<WaitingView>.Instance.CloseView();
            Singleton<MarryMode>.Instance.UpdateMarryRoomList(message.list);
        }
        /// <summary>
        /// Reply to OrderRoom; only a nonzero code is acted on here.
        /// </summary>
        public void Fun_61_7(INetData data)
        {
            MarryOrderRoomMsg_61_7 message = new MarryOrderRoomMsg_61_7();
            message.read(data.GetMemoryStream());
            if (message.code != 0)
            {
                ErrorCodeManager.ShowError(message.code);
                return;
            }
        }
        /// <summary>
        /// Pushes the id of the room the player has booked into MarryMode.
        /// </summary>
        public void Fun_61_8(INetData data)
        {
            MarryMyBookRoomMsg_61_8 message = new MarryMyBookRoomMsg_61_8();
            message.read(data.GetMemoryStream());
            Singleton<MarryMode>.Instance.UpdateMyRoom(message.roomId);
        }
        public void Fun_61_9(INetData data)
        {
            MarryPrayInfoMsg_61_9 message = new MarryPrayInfoMsg_61_9();
            message.read(data.GetMemoryStream());
            Singleton<MarryMode>.Instance.UpdatePrayInfo(message.isPray, message.list);
        }
        /// <summary>
        /// Reply to Pray. On success every key/val pair in the reward list is queued in the
        /// new-items alert.
        /// </summary>
        public void Fun_61_10(INetData data)
        {
            MarryPrayMsg_61_10 message = new MarryPrayMsg_61_10();
            message.read(data.GetMemoryStream());
            if (message.code != 0)
            {
                ErrorCodeManager.ShowError(message.code);
                return;
            }
            for (int i = 0; i < message.list.Count; i++)
            {
                Singleton<CommonNewItemsAlertView>.Instance.addOneGoods(message.list[i].key, message.list[i].val);
            }
            // addComplete runs after the loop even when the reward list is empty, so the alert is
            // finalized once per successful reply.
            Singleton<CommonNewItemsAlertView>.Instance.addComplete();
        }
        public void Fun_61_11(INetData data)
        {
            MarryShowLogAndCurrentWeddingsMsg_61_11 message = new MarryShowLogAndCurrentWeddingsMsg_61_11();
            message.read(data.GetMemoryStream());
			Singleton<MarryMode>.Instance.OnMarryShowLogAndCurrentWeddingsMsg(message);

        }
        /// <summary>
        /// Updates the partner fields on a player object already present on the map. The role id is
        /// turned into the string key that AppMap uses.
        /// </summary>
        public void Fun_61_12(INetData data)
        {
            MarryUpdateLoveInfoMsg_61_12 message = new MarryUpdateLoveInfoMsg_61_12();
            message.read(data.GetMemoryStream());
            PlayerDisplay player = AppMap.Instance.GetPlayer(message.roleId.ToString());
            // If the player is not currently on the map, the update is dropped and nothing is
            // stored for later.
            if (player == null)
            {
                return;
            }
            PlayerVo vo = player.GetMeVoByType<PlayerVo>();
            if (vo != null)
            {
                vo.loveId = message.loveId;
                vo.loveName = message.loveName;
            }
        }
        /// <summary>
        /// Sets both the used count and the limit of invitations.
        /// </summary>
        public void Fun_61_13(INetData data)
        {
            MarryInviteLimitInfoMsg_61_13 message = new MarryInviteLimitInfoMsg_61_13();
            message.read(data.GetMemoryStream());
            Singleton<MarryMode>.Instance.UpdateInviteLimit(message.inviteNum, message.inviteLimit);
        }
        /// <summary>
        /// Reply to IncInviteLimit. On success only the new limit is passed, using the one-argument
        /// UpdateInviteLimit overload.
        /// </summary>
        public void Fun_61_14(INetData data)
        {
            MarryIncInviteLimitMsg_61_14 message = new MarryIncInviteLimitMsg_61_14();
            message.read(data.GetMemoryStream());
            if (message.code != 0)
            {
                ErrorCodeManager.ShowError(message.code);
                return;
            }
            Singleton<MarryMode>.Instance.UpdateInviteLimit(message.inviteLimit);
        }
        public void Fun_61_15(INetData data)
        {
            MarryInvitePlayerMsg_61_15 message = new MarryInvitePlayerMsg_61_15();
            message.read(data.GetMemoryStream());
            if (message.code != 0)
            {
                ErrorCodeManager.ShowError(message.code);
                return;
            }
        }

        /// <summary>
        /// Reply to GetGuestList. The full guest list is applied first, then the invite and enter
        /// counters for both the player and the partner.
        /// </summary>
        public void Fun_61_17(INetData data)
        {
            MarryGuestListMsg_61_17 message = new MarryGuestListMsg_61_17();
            message.read(data.GetMemoryStream());
            Singleton<MarryMode>.Instance.OnMarryInviteData(message.list);
            Singleton<MarryMode>.Instance.OnInviteNum(message.inviteNum, message.enterNum, message.loveInviteNum, message.loveEnterNum);
        }
        /// <summary>
        /// Reply to GetApplyList; passes the whole apply list to MarryMode.
        /// </summary>
        public void Fun_61_18(INetData data)
        {
            MarryApplyListMsg_61_18 message = new MarryApplyListMsg_61_18();
            message.read(data.GetMemoryStream());
            Singleton<MarryMode>.Instance.OnApplyList(message.list);
        }
        /// <summary>
        /// Pushes only newly arrived applications, so MarryMode merges them with the list it
        /// already has.
        /// </summary>
        public void Fun_61_19(INetData data)
        {
            MarryNewApplyMsg_61_19 message = new MarryNewApplyMsg_61_19();
            message.read(data.GetMemoryStream());
            Singleton<MarryMode>.Instance.UpdateApplyList(message.newList);
        }
        /// <summary>
        /// Like Fun_61_17, but carries only changed guest entries plus the refreshed counters.
        /// </summary>
        public void Fun_61_20(INetData data)
        {
            MarryUpdateGuestMsg_61_20 message = new MarryUpdateGuestMsg_61_20();
            message.read(data.GetMemoryStream());
            Singleton<MarryMode>.Instance.UpdateInviteData(message.updateList);
            Singleton<MarryMode>.Instance.OnInviteNum(message.inviteNum, message.enterNum, message.loveInviteNum, message.loveEnterNum);
        }
        /// <summary>
        /// Stores the local player's partner on MeVo. Status 1 means online; any other value is
        /// treated as offline.
        /// </summary>
        public void Fun_61_21(INetData data)
        {
            MarryOnlineStatusMsg_61_21 message = new MarryOnlineStatusMsg_61_21();
            message.read(data.GetMemoryStream());
            MeVo.instance.loveId = message.loveId;
            MeVo.instance.loveName = message.loveName;
            MeVo.instance.loveOnline = (message.status == 1);
        }

        /// <summary>
        /// The whole wedding-state message is handed to MarryMode for interpretation.
        /// </summary>
        public void Fun_61_29(INetData data)
        {
            MarryWeddingStateMsg_61_29 message = new MarryWeddingStateMsg_61_29();
            message.read(data.GetMemoryStream());
            Singleton<MarryMode>.Instance.MarryWeddingState(message);
        }        
        public void Fun_61_30(INetData data)
        {
            MarryPushRitualReadyMsg_61_30 message = new MarryPushRitualReadyMsg_61_30();
            message.read(data.GetMemoryStream());
            Singleton<MarryMode>.Instance.RitualReady();
        }
        /// <summary>
        /// Reply to StartWeddingRitual. Nothing follows the error display, so no return is needed.
        /// </summary>
        public void Fun_61_31(INetData data)
        {
            MarryStartWeddingRitualMsg_61_31 message = new MarryStartWeddingRitualMsg_61_31();
            message.read(data.GetMemoryStream());
            if (message.code != 0)
            {
                ErrorCodeManager.ShowError(message.code);
            }
        }
        public void Fun_61_32(INetData data)
        {
            MarryUseFireworksMsg_61_32 message = new MarryUseFireworksMsg_61_32();
            message.read(data.GetMemoryStream());
            if (message.code != 0)
            {
                ErrorCodeManager.ShowError(message.code);
            }
        }
        /// <summary>
        /// The effect push carries no data used here; its arrival alone triggers the fireworks in
        /// MarryMode.
        /// </summary>
        public void Fun_61_33(INetData data)
        {
            MarryFireworksEffectMsg_61_33 message = new MarryFireworksEffectMsg_61_33();
            message.read(data.GetMemoryStream());
            Singleton<MarryMode>.Instance.UseFireworks();
        }
        public void Fun_61_34(INetData data)
        {
            MarryWeddingStartNotifyMsg_61_34 message = new MarryWeddingStartNotifyMsg_61_34();
            message.read(data.GetMemoryStream());
            Singleton<MarryMode>.Instance.MarryStart();
        }
        public void Fun_61_35(INetData data)
        {
            MarryCandyPriceInfoMsg_61_35 message = new MarryCandyPriceInfoMsg_61_35();
            message.read(data.GetMemoryStream());
            Singleton<MarryMode>.Instance.UpdateMarryCandyPriceInfo(message);
        }
        /// <summary>
        /// Reply to SprinkleCandy. Unlike the other code-checked handlers, it calls
        /// UpdateSprinkleTime whether or not the code is 0.
        /// </summary>
        public void Fun_61_36(INetData data)
        {
            MarrySprinkleCandyMsg_61_36 message = new MarrySprinkleCandyMsg_61_36();
            message.read(data.GetMemoryStream());
            if (message.code != 0)
            {
                ErrorCodeManager.ShowError(message.code);
            }
            Singleton<MarryMode>.Instance.UpdateSprinkleTime();
        }
        public void Fun_61_37(INetData data)
        {
            MarryFireworksInfoMsg_61_37 message = new MarryFireworksInfoMsg_61_37();
            message.read(data.GetMemoryStream());
            Singleton<MarryMode>.Instance.UpdateFireworksInfo(message);
        }
        /// <summary>
        /// Announces an invitation between two named players. aName and bName fill placeholders 0
        /// and 1 of MarryControl_300, each coloured with [1094df] markup.
        /// </summary>
        public void Fun_61_38(INetData data)
        {
            MarryInviteTipsMsg_61_38 message = new MarryInviteTipsMsg_61_38();
            message.read(data.GetMemoryStream());
            MessageManager.Show(string.Format(LanguageManager.GetWord("MarryControl_300"), ("[1094df]" + message.aName + "[-]"), ("[1094df]" + message.bName + "[-]")));
        }
        /// <summary>
        /// Gold-gain notice, shown only while MarryMode reports that IsOnMarryStroy is false.
        /// </summary>
        public void Fun_61_39(INetData data)
        {

            MarryAddGoldMsg_61_39 message = new MarryAddGoldMsg_61_39();
            message.read(data.GetMemoryStream());
            if (!Singleton<MarryMode>.Instance.IsOnMarryStroy)
            {
                MessageManager.Show(string.Format(LanguageManager.GetWord("MarryControl_400"), ("[FED600]" + message.gold + LanguageManager.GetWord("MarryControl_500") + "[-]")));
            }
        }
        /// <summary>
        /// Each request builds its own MemoryStream. Arguments are serialized by the Module_61
        /// writer with the same sub-command number as the send call.
        /// </summary>
        public void CallPropose(ulong id)
        {
            MemoryStream stream = new MemoryStream();
            Module_61.write_61_1(stream, id);
            AppNet.gameNet.send(stream, 61, 1);
        }
        public void CallDivorce(bool isForce)
        {
            MemoryStream stream = new MemoryStream();
            Module_61.write_61_2(stream, isForce);
            AppNet.gameNet.send(stream, 61, 2);
        }
        public void AnwserRequest(byte type, ulong roleId, bool isAgree)
        {
            MemoryStream stream = new MemoryStream();
            Module_61.write_61_3(stream, type, roleId, isAgree);
            AppNet.gameNet.send(stream, 61, 3);
        }
        /// <summary>
        /// Clears the cached room data and opens the waiting view before sending, so stale rooms
        /// are not shown while waiting. The view stays open until Fun_61_6 arrives.
        /// </summary>
        public void GetRoomInfo()
        {
            Singleton<MarryMode>.Instance.ClearRoom();
            Singleton<WaitingView>.Instance.OpenView();
            MemoryStream stream = new MemoryStream();
            AppNet.gameNet.send(stream, 61, 6);
        }
        public void OrderRoom(ushort id)
        {
            MemoryStream stream = new MemoryStream();
            Module_61.write_61_7(stream, id);
            AppNet.gameNet.send(stream, 61, 7);
        }
        /// <summary>
        /// Requests without arguments still send an empty stream with the module and sub-command
        /// numbers.
        /// </summary>
        public void GetPrayInfo()
        {
            MemoryStream stream = new MemoryStream();
            AppNet.gameNet.send(stream, 61, 9);
        }
        public void Pray(byte type)
        {
            MemoryStream stream = new MemoryStream();
            Module_61.write_61_10(stream, type);
            AppNet.gameNet.send(stream, 61, 10);
        }
        public void ShowLogAndCurrentWeddings()
        {
            MemoryStream stream = new MemoryStream();
            AppNet.gameNet.send(stream, 61, 11);
        }
        public void GetInviteLimitInfo()
        {
            MemoryStream stream = new MemoryStream();
            AppNet.gameNet.send(stream, 61, 13);
        }
        public void IncInviteLimit()
        {
            MemoryStream stream = new MemoryStream();
            AppNet.gameNet.send(stream, 61, 14);
        }
        public void InvitePlayer(ulong id)
        {
            MemoryStream stream = new MemoryStream();
            Module_61.write_61_15(stream, id);
            AppNet.gameNet.send(stream, 61, 15);
        }
        public void GetGuestList()
        {
            MemoryStream stream = new MemoryStream();
            AppNet.gameNet.send(stream, 61, 17);
        }
        public void GetApplyList()
        {
            MemoryStream stream = new MemoryStream();
            AppNet.gameNet.send(stream, 61, 18);
        }

        public void StartWeddingRitual()
        {
            MemoryStream stream = new MemoryStream();
            AppNet.gameNet.send(stream, 61, 31);
        }
        public void UseFireworks()
        {
            MemoryStream stream = new MemoryStream();
            AppNet.gameNet.send(stream, 61, 32);
        }
        public void SprinkleCandy()
        {
            MemoryStream stream = new MemoryStream();
            AppNet.gameNet.send(stream, 61, 36);
        } 

        
    }
}

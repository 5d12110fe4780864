/*
 * Receives module 10 replies and pushes from the server and passes each one to the chat state or
 * views. Channel lines go to ChatMode, private lines to PrivateChatMode, rumors to NoticeMode and
 * the system channel, and block-list changes to ChatMode. NetListener binds each handler to its
 * command key, and each handler reads the stream in the order the server wrote it. Handlers that
 * carry a result code show the error through ErrorCodeManager and stop. The send reply is the
 * exception: it first tells ChatView whether the send went through.
 */
using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.Chat;
using com.game.module.main;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using com.net.interfaces;
using PCustomDataType;
using Proto;

namespace Com.Game.Module.Chat
{
    /// <summary>
    /// 聊天消息(模块 10)：发送回复、私聊、频道消息、传闻、玩家信息、陌生人、骰子、离线留言、黑名单。
    /// </summary>
    public class ChatControl : BaseControl<ChatControl>
    {
        protected override void NetListener()
        {
            // Each key is 10*256 plus the number after "10_" in the handler's name, e.g. 2560+1 =
            // 2561 and 2560+37 = 2597. This matches the (10, n) pairs that requests are sent with,
            // such as (10, 36) for blocking.
            AppNet.main.addCMD("2561", Fun_10_1);
            AppNet.main.addCMD("2562", Fun_10_2);
            AppNet.main.addCMD("2563", Fun_10_3);
            AppNet.main.addCMD("2567", Fun_10_7);
            AppNet.main.addCMD("2570", Fun_10_10);
            AppNet.main.addCMD("2571", Fun_10_11);
            AppNet.main.addCMD("2581", Fun_10_21);
            AppNet.main.addCMD("2583", Fun_10_23);
            AppNet.main.addCMD("2595", Fun_10_35);
            AppNet.main.addCMD("2596", Fun_10_36);
            AppNet.main.addCMD("2597", Fun_10_37);
        }

        public void OpenChatUI()
        {
            // ChatMode sets TeamTip when a team line arrives while the window is closed, so the
            // window opens on the team channel; otherwise it opens on world.
            Singleton<ChatView>.Instance.OpenChannel(Singleton<ChatMode>.Instance.TeamTip ? (byte)ChatType.Team : (byte)ChatType.World);
        }

        private void Fun_10_1(INetData data)
        {
            ChatReqMsg_10_1 msg = new ChatReqMsg_10_1();
            msg.read(data.GetMemoryStream());
            // ChatView is told the result first so it closes the wait view, records any pending
            // private line and empties the input; the error text follows only on failure.
            Singleton<ChatView>.Instance.SendDone(msg.code == 0);
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// 收到私聊
        /// </summary>
        private void Fun_10_2(INetData data)
        {
            ChatPrivateChatMsg_10_2 msg = new ChatPrivateChatMsg_10_2();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The line is stamped with the local clock at arrival, and isSelf false marks it as
            // received.
            Singleton<PrivateChatMode>.Instance.AddPrivateMsg(msg.roleId, msg.roleName, false, msg.content, msg.soundId, msg.soundLen, (uint)TimeUtil.GetTimeStamp());
        }

        /// <summary>
        /// 频道消息：频道、发送者 id/名字/职业/等级/性别/VIP、内容、语音
        /// </summary>
        private void Fun_10_3(INetData data)
        {
            MemoryStream ms = data.GetMemoryStream();
            ChatVo vo = new ChatVo();
            // Fields must be read in exactly this order and width: channel byte, ulong sender id,
            // name string, four bytes for job, level, sex and VIP, then content, sound string and
            // a length byte.
            vo.chatType = proto_util.readUByte(ms);
            vo.senderId = proto_util.readULong(ms);
            vo.senderName = proto_util.readString(ms);
            vo.senderJob = proto_util.readUByte(ms);
            vo.senderLvl = proto_util.readUByte(ms);
            vo.senderSex = proto_util.readUByte(ms);
            vo.senderVip = proto_util.readUByte(ms);
            vo.content = proto_util.readString(ms);
            vo.soundId = proto_util.readString(ms);
            vo.soundLen = proto_util.readUByte(ms);
            // AddChatMsg drops the line if the sender is on the block list.
            Singleton<ChatMode>.Instance.AddChatMsg(vo);
        }

        /// <summary>
        /// 传闻：按 SysRumor 的格式填入参数，进跑马灯与系统频道
        /// </summary>
        private void Fun_10_7(INetData data)
        {
            ChatRumorMsg_10_7 msg = new ChatRumorMsg_10_7();
            msg.read(data.GetMemoryStream());
            // Rumor ids that have no SysRumor row are dropped without any message.
            SysRumor rumor = BaseDataMgr.instance.GetDataById<SysRumor>(msg.typeId);
            if (rumor == null)
            {
                return;
            }
            List<object> args = new List<object>();
            // Each PString becomes one format argument, its pieces joined by commas. E.g. elements
            // ["A"] and ["x","y"] give the arguments "A" and "x,y", so "{0} got {1}" becomes "A
            // got x,y".
            foreach (PRumor r in msg.content)
            {
                foreach (PString s in r.element)
                {
                    args.Add(string.Join(",", s.element.ToArray()));
                }
            }
            // The format's {n} slots must not exceed the argument count, or string.Format throws.
            string text = string.Format(rumor.format, args.ToArray());
            Singleton<NoticeMode>.Instance.AddNotice(NoticeType.Rumor, text);
            // The same text also goes to the system channel with senderId 0, so GetChatText shows
            // it without a speaker name.
            ChatVo vo = new ChatVo();
            vo.chatType = (byte)ChatType.System;
            vo.content = text;
            Singleton<ChatMode>.Instance.AddChatMsg(vo);
        }

        private void Fun_10_10(INetData data)
        {
            ChatBasicInfoReqMsg_10_10 msg = new ChatBasicInfoReqMsg_10_10();
            msg.read(data.GetMemoryStream());
            // The reply to ChatView.AskBasicInfo is passed whole to the private chat page.
            Singleton<PrivateChatView>.Instance.OpenView(msg);
        }

        private void Fun_10_11(INetData data)
        {
            List<PStranger> list = new List<PStranger>();
            // Answer to ChatMode.SendStrangerInfo: the wait view is closed, then the parsed list
            // replaces the stranger list.
            PStranger.readLoop(data.GetMemoryStream(), list);
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
            Singleton<PrivateChatMode>.Instance.SetStrangers(list);
        }

        private void Fun_10_21(INetData data)
        {
            ChatRollDiceMsg_10_21 msg = new ChatRollDiceMsg_10_21();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The rolled point fills the localized "ChatControl_100" template. The result is
            // stored as a line from the roller in the channel the server names, and it passes the
            // same block check as other lines.
            string text = string.Format(LanguageManager.GetWord("ChatControl_100"), msg.point);
            Singleton<ChatMode>.Instance.AddTeamMsg(msg.roleId, msg.roleName, msg.roleSex, msg.roleJob, msg.roleLvl, msg.roleVip, text, msg.chatType);
        }

        private void Fun_10_23(INetData data)
        {
            ChatOfflineWordsMsg_10_23 msg = new ChatOfflineWordsMsg_10_23();
            msg.read(data.GetMemoryStream());
            foreach (POfflineWords words in msg.list)
            {
                // Each stored message becomes a received private line from msg.player, with its
                // own send time and no sound; each one raises its own update.
                Singleton<PrivateChatMode>.Instance.AddPrivateMsg(msg.player.roleId, msg.player.name, false, words.words, string.Empty, 0, words.sendTime);
            }
        }

        private void Fun_10_35(INetData data)
        {
            ChatBlockListMsg_10_35 msg = new ChatBlockListMsg_10_35();
            msg.read(data.GetMemoryStream());
            // Replaces the whole list, including entries that BlockChanged added locally.
            Singleton<ChatMode>.Instance.blockList = msg.list;
        }

        private void Fun_10_36(INetData data)
        {
            ChatBlockMsg_10_36 msg = new ChatBlockMsg_10_36();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The reply carries only the roleId; BlockChanged adds the name and tip choice stored
            // by SendBlockPlayer.
            Singleton<ChatMode>.Instance.BlockChanged(msg.roleId, true);
        }

        private void Fun_10_37(INetData data)
        {
            ChatBlockCancelMsg_10_37 msg = new ChatBlockCancelMsg_10_37();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // The tip choice stored by SendRemoveBlockPlayer decides whether a message is shown.
            Singleton<ChatMode>.Instance.BlockChanged(msg.roleId, false);
        }
    }
}

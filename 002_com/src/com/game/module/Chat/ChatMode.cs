/*
 * Holds channel chat state for the views: a capped list of lines per channel byte, the newest line
 * for the main screen, a team-unread flag and the block list. Incoming lines pass through
 * AddChatMsg, which filters blocked senders, trims the channel and raises two update codes. Block
 * and unblock requests keep the name and tip flag here until the server answers. ChatControl then
 * calls BlockChanged to apply them.
 */
using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using PCustomDataType;
using Proto;
using UnityEngine;

namespace Com.Game.Module.Chat
{
    /// <summary>
    /// 频道聊天数据：各频道最近的消息、主界面小聊天框的最新一条、黑名单。
    /// </summary>
    public class ChatMode : BaseMode<ChatMode>
    {
        /// <summary>
        /// Lines kept per channel; the 51st line pushes out the oldest.
        /// </summary>
        public const int MAX_MSG = 50;
        public readonly int UPDATE_MAIN_CHAT_CONTENT = 1;
        public readonly int UPDATE_CHANNEL_CONTENT = 2;
        public readonly int UPDATE_UPARROW = 3;
        public readonly int UPDATE_DOWNARROW = 4;

        public ChatVo smallChatVo;
        public bool TeamTip;
        /// <summary>
        /// Each entry pairs a blocked roleId (key) with a name (val). It is filled by the 10_35
        /// list and updated by BlockChanged.
        /// </summary>
        public List<PUint64String> blockList = new List<PUint64String>();
        private readonly Dictionary<byte, List<ChatVo>> channels = new Dictionary<byte, List<ChatVo>>();
        private string blockName = string.Empty;
        private bool blockTips;

        public List<ChatVo> GetChannelMsgs(byte chatType)
        {
            List<ChatVo> list;
            // Channel lists are created on first access, so any byte returns a list, empty if
            // nothing has arrived.
            if (!channels.TryGetValue(chatType, out list))
            {
                list = new List<ChatVo>();
                channels[chatType] = list;
            }
            return list;
        }

        public void AddChatMsg(ChatVo vo)
        {
            // Lines from a blocked sender are dropped before anything is stored or announced.
            if (FindBlockListById(vo.senderId) != null)
            {
                return;
            }
            List<ChatVo> list = GetChannelMsgs(vo.chatType);
            list.Add(vo);
            if (list.Count > MAX_MSG)
            {
                list.RemoveAt(0);
            }
            if (vo.chatType == (byte)ChatType.Team && !Singleton<ChatView>.Instance.IsOpened)
            {
                TeamTip = true;
            }
            // The newest line of any channel becomes the main screen's line.
            smallChatVo = vo;
            // Both codes are raised for each stored line; ChatView redraws only on the channel
            // code.
            DataUpdate(UPDATE_MAIN_CHAT_CONTENT);
            DataUpdate(UPDATE_CHANNEL_CONTENT);
        }

        public void AddTeamMsg(ulong roleId, string name, byte sex, byte job, byte lvl, byte vip, string content, byte chatType)
        {
            ChatVo vo = new ChatVo();
            vo.chatType = chatType;
            vo.senderId = roleId;
            vo.senderName = name;
            vo.senderSex = sex;
            vo.senderJob = job;
            vo.senderLvl = lvl;
            vo.senderVip = vip;
            vo.content = content;
            AddChatMsg(vo);
        }

        public string GetChatText(ChatVo vo)
        {
            string channel = LanguageManager.GetWord("ChatType_" + vo.chatType);
            // senderId 0 marks a line without a speaker: channel label then content. Otherwise the
            // result is label + "[Name]: " + content.
            return vo.senderId == 0 ? channel + vo.content : channel + "[" + vo.senderName + "]: " + vo.content;
        }

        public void setChatItem(GameObject go, ChatVo vo)
        {
            NGUITools.FindInChild<UILabel>(go, "content").text = GetChatText(vo);
        }

        public void setChatPrivateItem(GameObject go, PrivChatRecord data)
        {
            NGUITools.FindInChild<UILabel>(go, "content").text = data.content;
        }

        /// <summary>
        /// 查看、送花等互动只在主城进行
        /// </summary>
        public bool CheckCanInteractive()
        {
            // Only map type 1 passes; anywhere else the ChatMode_100 text is shown and false is
            // returned.
            if (AppMap.Instance.mapParser.MapVo.type == 1)
            {
                return true;
            }
            MessageManager.Show(LanguageManager.GetWord("ChatMode_100"), MessageManager.ShowType.NORMAL);
            return false;
        }

        public PUint64String FindBlockListById(ulong id)
        {
            return blockList.Find(b => b.key == id);
        }

        public void SendBlockPlayer(ulong id, string name, bool showTips)
        {
            // The 10_36 answer carries only the roleId, so the name and tip choice wait here for
            // BlockChanged.
            blockName = name;
            blockTips = showTips;
            MemoryStream ms = new MemoryStream();
            proto_util.writeULong(ms, id);
            AppNet.gameNet.send(ms, 10, 36);
        }

        public void SendRemoveBlockPlayer(ulong id, bool showTips)
        {
            blockTips = showTips;
            MemoryStream ms = new MemoryStream();
            proto_util.writeULong(ms, id);
            AppNet.gameNet.send(ms, 10, 37);
        }

        public void BlockChanged(ulong id, bool add)
        {
            // Any earlier entry for the id is removed first, so blocking twice leaves one entry
            // and unblocking removes every copy.
            blockList.RemoveAll(b => b.key == id);
            if (add)
            {
                PUint64String block = new PUint64String();
                block.key = id;
                // blockName holds the name from the last SendBlockPlayer call.
                block.val = blockName;
                blockList.Add(block);
            }
            if (blockTips)
            {
                MessageManager.Show(LanguageManager.GetWord(add ? "ChatMode_200" : "ChatMode_300"), MessageManager.ShowType.NORMAL);
            }
        }

        public void SendStrangerInfo()
        {
            // The body is empty; the answer is handled as 10_11 in ChatControl.
            AppNet.gameNet.send(new MemoryStream(), 10, 11);
        }
    }
}

/*
 * Stores private chat per player id, plus the stranger list. AddPrivateMsg is how lines enter the
 * record here. It creates the player's record on first contact, appends the line, sets the unread
 * flag and raises UPDATE_PRIVATE_CHAT_MSG, with PrivChatEventRoleId naming the player.
 * PrivChatOpenViewRoleId, not assigned in this class, names the player whose page is open. It
 * suppresses unread flags, keeps that stranger in refreshed lists and puts that friend first when
 * sorting.
 */
using System.Collections.Generic;
using com.game.module.test;
using Com.Game.Module.Friend;
using PCustomDataType;

namespace Com.Game.Module.Chat
{
    /// <summary>
    /// 私聊数据：每个玩家一份记录、未读标记、陌生人列表。
    /// </summary>
    public class PrivateChatMode : BaseMode<PrivateChatMode>
    {
        public readonly int UPDATE_PRIVATE_CHAT_MSG = 1;
        public readonly int UPDATA_STANGER = 2;

        public ulong PrivChatOpenViewRoleId;
        public ulong PrivChatEventRoleId;
        public List<PStranger> StrangerList = new List<PStranger>();
        private readonly Dictionary<ulong, PrivChatVo> chats = new Dictionary<ulong, PrivChatVo>();

        public bool haveUnReadMsg
        {
            get { return haveUnReadFriendMsg || haveUnReadStrangerdMsg; }
        }

        public bool haveUnReadFriendMsg
        {
            get { return HaveUnRead(true); }
        }

        public bool haveUnReadStrangerdMsg
        {
            get { return HaveUnRead(false); }
        }

        /// <summary>
        /// Friend or stranger is decided by whether FriendMode finds the roleId at the moment of
        /// the call.
        /// </summary>
        private bool HaveUnRead(bool friend)
        {
            foreach (PrivChatVo vo in chats.Values)
            {
                if (vo.unRead && (Singleton<FriendMode>.Instance.findFriend(vo.roleId) != null) == friend)
                {
                    return true;
                }
            }
            return false;
        }

        public void AddPrivateMsg(ulong roleId, string name, bool isSelf, string content, string soundId, byte soundLen, uint time)
        {
            PrivChatVo vo = findPrivChat(roleId);
            if (vo == null)
            {
                vo = new PrivChatVo();
                vo.roleId = roleId;
                // The name is stored only when the record is created; later lines carrying another
                // name do not change it.
                vo.name = name;
                chats[roleId] = vo;
            }
            PrivChatRecord record = new PrivChatRecord();
            record.isSelf = isSelf;
            record.time = time;
            record.content = content;
            record.soundId = soundId;
            record.soundLen = soundLen;
            vo.contentList.Add(record);
            // Own lines clear the flag. Received lines set it unless that player's page is open,
            // and it stays true until markMsgRead.
            vo.unRead = !isSelf && PrivChatOpenViewRoleId != roleId;
            // Set before the event so listeners can tell which player changed.
            PrivChatEventRoleId = roleId;
            DataUpdate(UPDATE_PRIVATE_CHAT_MSG);
        }

        public PrivChatVo findPrivChat(ulong roleId)
        {
            PrivChatVo vo;
            // An unknown id gives null.
            chats.TryGetValue(roleId, out vo);
            return vo;
        }

        public bool checkMsgUnRead(ulong roleId)
        {
            PrivChatVo vo = findPrivChat(roleId);
            return vo != null && vo.unRead;
        }

        public void markMsgRead(PrivChatVo vo)
        {
            vo.unRead = false;
        }

        public PStranger findStranger(ulong roleId)
        {
            return StrangerList.Find(s => s.roleId == roleId);
        }

        public void AddStranger(TalkVo vo)
        {
            // A stranger already listed is not added again and raises no update.
            if (findStranger(vo.roleId) != null)
            {
                return;
            }
            PStranger stranger = new PStranger();
            stranger.roleId = vo.roleId;
            stranger.name = vo.name;
            stranger.job = vo.job;
            stranger.lvl = vo.lvl;
            stranger.vip = vo.vip;
            stranger.isOnline = vo.isOnline;
            stranger.fightPoint = vo.fightpoint;
            StrangerList.Add(stranger);
            DataUpdate(UPDATA_STANGER);
        }

        public void SetStrangers(List<PStranger> list)
        {
            // 为之打开私聊页的陌生人(AddStranger)留在列表里
            PStranger opened = findStranger(PrivChatOpenViewRoleId);
            // The server list replaces the old one, and the open page's stranger is put back at
            // the front if the server left it out.
            StrangerList = list;
            if (opened != null && findStranger(opened.roleId) == null)
            {
                StrangerList.Insert(0, opened);
            }
            DataUpdate(UPDATA_STANGER);
        }

        /// <summary>
        /// 好友排序：打开私聊页所为的好友在前(页面自动选中第一个)，在线在前，有未读在前，亲密度高在前。
        /// </summary>
        public int FriendSortFunc(PRelationInfo a, PRelationInfo b)
        {
            // Example: with the open page on player 7, comparing 7 with any other player gives -1,
            // so 7 sorts first.
            if ((a.roleId == PrivChatOpenViewRoleId) != (b.roleId == PrivChatOpenViewRoleId))
            {
                return a.roleId == PrivChatOpenViewRoleId ? -1 : 1;
            }
            if (a.isOnline != b.isOnline)
            {
                // The reversed compare puts online first: for a online and b offline,
                // false.CompareTo(true) is -1.
                return b.isOnline.CompareTo(a.isOnline);
            }
            bool ua = checkMsgUnRead(a.roleId);
            bool ub = checkMsgUnRead(b.roleId);
            if (ua != ub)
            {
                return ua ? -1 : 1;
            }
            // Higher intimacy sorts first; equal values return 0.
            return b.intimate.CompareTo(a.intimate);
        }
    }
}

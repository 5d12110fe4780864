/*
 * Groups one player's private lines under that player's roleId and name, with an unread flag.
 */
using System.Collections.Generic;

namespace Com.Game.Module.Chat
{
    /// <summary>
    /// 与一个玩家的私聊记录。
    /// </summary>
    public class PrivChatVo
    {
        public ulong roleId;
        public string name = string.Empty;
        public bool unRead;
        public List<PrivChatRecord> contentList = new List<PrivChatRecord>();
    }
}

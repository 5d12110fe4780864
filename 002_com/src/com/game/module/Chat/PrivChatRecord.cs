/*
 * Holds one private chat line as stored by PrivateChatMode.AddPrivateMsg.
 */
namespace Com.Game.Module.Chat
{
    /// <summary>
    /// 私聊中的一句话，isSelf 为自己发出。
    /// </summary>
    public class PrivChatRecord
    {
        public bool isSelf;
        public uint time;
        public string content = string.Empty;
        public string soundId = string.Empty;
        public byte soundLen;
    }
}

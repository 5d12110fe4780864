/*
 * Holds one channel chat line, read from 10_3 or built by ChatMode and ChatControl; senderId 0
 * shows it without a speaker name.
 */
namespace Com.Game.Module.Chat
{
    /// <summary>
    /// 一条频道聊天(10_3 等)：频道、发送者与内容。
    /// </summary>
    public class ChatVo
    {
        public byte chatType;
        public ulong senderId;
        public string senderName = string.Empty;
        public byte senderJob;
        public byte senderLvl;
        public byte senderSex;
        public byte senderVip;
        public string content = string.Empty;
        public string soundId = string.Empty;
        public byte soundLen;
    }
}

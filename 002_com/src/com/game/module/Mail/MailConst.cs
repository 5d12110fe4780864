// 邮箱的常量

namespace com.game.module.Mail
{
    public class MailConst
    {
        // 是否有附件
        public enum attachStatus
        {
            HasNoAttachment = 0,
            HasAttachment = 1,
            /// <summary>
            /// Attachment already collected, as opposed to HasAttachment, which is still waiting.
            /// </summary>
            HasGetAttachment = 2 // 已经领取附件
        }

        // 是否已读
        public enum readStatus
        {
            /// <summary>
            /// Read is zero; unread is the nonzero value.
            /// </summary>
            AleadyRead = 0,
            UnRead = 1
        }

        public const int ATTACHITEM_3 = 3;
    }
}

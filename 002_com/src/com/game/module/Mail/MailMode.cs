/*
 * Holds the mailbox state and sends the module 12 requests; MailControl passes the replies back
 * in. Unread counts from 12_6 drive ShowTips and the main-view icon flag. The box list from 12_1
 * is cached in BoxList and edited after deletes and attachment takes, and each change ends in
 * DataUpdate for MailView.
 */
using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.module.test;
using PCustomDataType;
using Proto;

namespace com.game.module.Mail
{
    public class MailMode : BaseMode<MailMode>
    {
        public readonly int UPDATE_MAIL_COUNT = 1;
        public readonly int UPDATE_BOX_LIST = 2;

        public byte NormalCount;
        public byte GuildCount;
        public bool ShowMainViewSmallIconTips;
        public MailBoxListVo BoxList = new MailBoxListVo();

        public override bool ShowTips
        {
            get { return NormalCount + GuildCount > 0; }
        }

        public void StartTips()
        {
            AppNet.gameNet.send(new MemoryStream(), 12, 6);
        }

        public void GetBoxList()
        {
            AppNet.gameNet.send(new MemoryStream(), 12, 1);
        }

        /// <summary>读信：标为已读并告知服务器(12_2)</summary>
        public void ReadMail(PMailBasicInfo mail)
        {
            // The mail is marked read locally at once, without waiting for a reply.
            mail.readStatus = (byte)MailConst.readStatus.AleadyRead;
            MemoryStream ms = new MemoryStream();
            proto_util.writeUInt(ms, mail.id);
            AppNet.gameNet.send(ms, 12, 2);
        }

        public void TakeAttach(uint mailId)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUInt(ms, mailId);
            AppNet.gameNet.send(ms, 12, 4);
        }

        public void DeleteMail(uint mailId)
        {
            MemoryStream ms = new MemoryStream();
            // The id is written as a loop of ids, even for one mail.
            proto_util.writeLoopUInt(ms, new List<uint> { mailId });
            AppNet.gameNet.send(ms, 12, 3);
        }

        /// <summary>换上新的列表；两个分类列表只增不减，故一并换新</summary>
        public void SetBoxList(uint totalCount, List<PMailBasicInfo> mailList)
        {
            BoxList.TotalCount = totalCount;
            BoxList.MailList = mailList;
            BoxList.ListMail = new List<PMailBasicInfo>();
            BoxList.ListGuild = new List<PMailBasicInfo>();
            DataUpdate(UPDATE_BOX_LIST);
        }

        public void AttachTaken(uint mailId)
        {
            // An id not in the cached list changes nothing but still notifies, so the view redraws
            // anyway.
            PMailBasicInfo mail = BoxList.MailList.Find(m => m.id == mailId);
            if (mail != null)
            {
                mail.attachStatus = (byte)MailConst.attachStatus.HasGetAttachment;
            }
            DataUpdate(UPDATE_BOX_LIST);
        }

        public void MailsDeleted(List<uint> mailIds, uint totalCount)
        {
            // Keeps every cached mail whose id is not in mailIds: ids 5, 7 and 9 minus 7 leaves 5
            // and 9. The result goes through SetBoxList so the view is told.
            SetBoxList(totalCount, BoxList.MailList.FindAll(m => !mailIds.Contains(m.id)));
        }

        public void SetMailCount(byte normalCount, byte guildCount)
        {
            // The icon flag rises only when the total grows, e.g. from 2+1 to 3+1. A drop leaves
            // the flag as it was; MailView clears it on opening.
            if (normalCount + guildCount > NormalCount + GuildCount)
            {
                ShowMainViewSmallIconTips = true;
            }
            NormalCount = normalCount;
            GuildCount = guildCount;
            DataUpdate(UPDATE_MAIL_COUNT);
        }
    }
}

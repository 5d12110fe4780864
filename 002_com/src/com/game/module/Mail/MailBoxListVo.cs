/*
 * Holds the mailbox's total count and full mail list, and derives two filtered lists from it on
 * each read. The ListMail and ListGuild getters scan MailList and append matching mails to their
 * own stored lists, so those lists only grow until their setters replace them.
 */
using System;
using System.Collections.Generic;

namespace com.game.module.Mail
{
    public class MailBoxListVo
    {
        private uint totalCount = 0;
        private List<PCustomDataType.PMailBasicInfo> mailList = new List<PCustomDataType.PMailBasicInfo>();
        /// <summary>
        /// Accumulates mails with sort 1; replacing MailList leaves earlier entries here.
        /// </summary>
        private List<PCustomDataType.PMailBasicInfo> listMail = new List<PCustomDataType.PMailBasicInfo>();
        private List<PCustomDataType.PMailBasicInfo> listFlower = new List<PCustomDataType.PMailBasicInfo>();
        public uint TotalCount
        {
            get { return this.totalCount; }
            set { this.totalCount = value; }
        }

        public List<PCustomDataType.PMailBasicInfo> MailList
        {
            get { return this.mailList; }
            set { this.mailList = value; }
        }

        public List<PCustomDataType.PMailBasicInfo> ListMail
        {
            get
            {
                foreach (PCustomDataType.PMailBasicInfo pm in MailList)
                {
                    if (pm.sort == 1)
                    {
                        // The Contains check keeps repeated reads from adding the same mail twice.
                        if (!listMail.Contains(pm))
                            listMail.Add(pm);
                    }
                }
                return this.listMail;
            }
            set
            {
                this.listMail = value;
            }
        }

        public List<PCustomDataType.PMailBasicInfo> ListGuild
        {
            get
            {
                foreach (PCustomDataType.PMailBasicInfo pm in MailList)
                {
                    // Guild view takes sort 3; sort values other than 1 and 3 appear in neither
                    // view.
                    if (pm.sort == 3)
                    {
                        if (!listFlower.Contains(pm))
                            listFlower.Add(pm);
                    }
                }
                return this.listFlower;
            }
            set
            {
                this.listFlower = value;
            }
        }

    }
}

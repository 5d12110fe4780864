/*
 * Draws the mailbox from MailMode's cached BoxList and keeps it in step through the mode's
 * UPDATE_BOX_LIST notices. Opening clears the main-view icon flag, drops any selection, selects
 * the mail tab, draws what is cached and asks for a fresh list (12_1), whose reply redraws through
 * DataUpdated. List rows are pooled and named by mail id. A click looks the id up, marks the mail
 * read and fills the detail panel, whose take and delete buttons act on current.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using PCustomDataType;
using UnityEngine;

namespace com.game.module.Mail
{
    /// <summary>
    /// 邮箱：邮件与宗派邮件两页的列表，点一封读信，领取附件、删除。
    /// </summary>
    public class MailView : BaseView<MailView>
    {
        private UIToggle tabMail;
        private UIGrid grid;
        private GameObject itemTemplate;
        /// <summary>
        /// Row pool, grown on demand from itemTemplate and never shrunk; rows beyond the shown list
        /// are hidden.
        /// </summary>
        private readonly List<GameObject> items = new List<GameObject>();
        private GameObject detail;
        private UILabel labTitle;
        private UILabel labSender;
        private UILabel labContent;
        private readonly List<UILabel> attachLabels = new List<UILabel>();
        private Button btnTake;
        /// <summary>
        /// The selected mail, or null; the detail panel is shown only while it is set.
        /// </summary>
        private PMailBasicInfo current;

        public override string url
        {
            get { return "UI/Mail/MailView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate(GameObject go) { CloseView(); };
            tabMail = FindInChild<UIToggle>("tabs/mail");
            // onChange fires whenever the toggle turns either way. While it is off, ShowList draws
            // the guild list.
            EventDelegate.Add(tabMail.onChange, ShowList);
            grid = FindInChild<UIGrid>("list/grid");
            itemTemplate = FindChild("list/grid/item");
            itemTemplate.SetActive(false);
            detail = FindChild("detail");
            labTitle = FindInChild<UILabel>("detail/title");
            labSender = FindInChild<UILabel>("detail/sender");
            labContent = FindInChild<UILabel>("detail/content");
            for (int i = 0; i < MailConst.ATTACHITEM_3; i++)
            {
                attachLabels.Add(FindInChild<UILabel>("detail/attach/" + i));
            }
            btnTake = FindInChild<Button>("detail/btn_take");
            // current is non-null here, because the detail panel that holds these buttons is
            // hidden while it is null.
            btnTake.onClick = delegate(GameObject go) { Singleton<MailMode>.Instance.TakeAttach(current.id); };
            FindInChild<Button>("detail/btn_delete").onClick = delegate(GameObject go) { Singleton<MailMode>.Instance.DeleteMail(current.id); };
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<MailMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MailMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            if (code == Singleton<MailMode>.Instance.UPDATE_BOX_LIST)
            {
                ShowList();
            }
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<MailMode>.Instance.ShowMainViewSmallIconTips = false;
            current = null;
            // ShowList is also called directly below, so the list is drawn even when the toggle
            // was already on.
            tabMail.value = true;
            ShowList();
            Singleton<MailMode>.Instance.GetBoxList();
        }

        private void ShowList()
        {
            List<PMailBasicInfo> list = tabMail.value ? Singleton<MailMode>.Instance.BoxList.ListMail : Singleton<MailMode>.Instance.BoxList.ListGuild;
            for (int i = 0; i < list.Count; i++)
            {
                if (i >= items.Count)
                {
                    GameObject go = NGUITools.AddChild(grid.gameObject, itemTemplate);
                    go.GetComponent<UIWidgetContainer>().onClick = ItemOnClick;
                    items.Add(go);
                }
                PMailBasicInfo mail = list[i];
                GameObject item = items[i];
                // The row name carries the mail id, which ItemOnClick matches against to find the
                // mail.
                item.name = mail.id.ToString();
                item.SetActive(true);
                NGUITools.FindInChild<UILabel>(item, "title").text = mail.title;
                NGUITools.FindInChild<UILabel>(item, "sender").text = mail.sender;
                NGUITools.FindInChild<UILabel>(item, "time").text = TimeUtil.GetTimeYyyymmdd(mail.sendTime);
                NGUITools.SetActive(NGUITools.FindChild(item, "unread"), mail.readStatus == (byte)MailConst.readStatus.UnRead);
                NGUITools.SetActive(NGUITools.FindChild(item, "attach"), mail.attachStatus == (byte)MailConst.attachStatus.HasAttachment);
            }
            for (int i = list.Count; i < items.Count; i++)
            {
                items[i].SetActive(false);
            }
            grid.Reposition();
            // The selection is looked up again by id in the list just drawn. A deleted mail, or
            // one on the other tab, clears it and hides the detail panel.
            current = current == null ? null : list.Find(m => m.id == current.id);
            ShowMail();
        }

        private void ItemOnClick(GameObject go)
        {
            // Searched in the full MailList, not in the tab's list. A name that matches no mail
            // leaves current null and hides the detail panel.
            current = Singleton<MailMode>.Instance.BoxList.MailList.Find(m => m.id.ToString() == go.name);
            if (current != null && current.readStatus == (byte)MailConst.readStatus.UnRead)
            {
                Singleton<MailMode>.Instance.ReadMail(current);
                // The row's unread mark is hidden at once, ahead of any list redraw.
                NGUITools.SetActive(NGUITools.FindChild(go, "unread"), false);
            }
            ShowMail();
        }

        private void ShowMail()
        {
            detail.SetActive(current != null);
            if (current == null)
            {
                return;
            }
            labTitle.text = current.title;
            labSender.text = string.Format(LanguageManager.GetWord("MailView_100"), current.sender, TimeUtil.GetTimeYyyymmddHhmmss(current.sendTime));
            labContent.text = current.content;
            for (int i = 0; i < attachLabels.Count; i++)
            {
                // Slots past the mail's attachments stay blank. A goods id with no item config
                // shows the raw id instead of a name.
                PMailAttach attach = i < current.attachList.Count ? current.attachList[i] : null;
                SysItemVo goods = attach == null ? null : BaseDataMgr.instance.getGoodsVo(attach.id);
                attachLabels[i].text = attach == null ? string.Empty : string.Format(LanguageManager.GetWord("MailView_200"), goods == null ? attach.id.ToString() : goods.name, attach.count);
            }
            // The take button appears only while the attachment is still unclaimed.
            btnTake.SetActive(current.attachStatus == (byte)MailConst.attachStatus.HasAttachment);
        }
    }
}

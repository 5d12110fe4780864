/*
 * Lets a guild member write and send a guild mail. The view sets its own asset bundle path and
 * returns true for isDestroy. The counter label shows GuildMode.mailRemainNum against a cap of 3
 * for the president and 1 for everyone else, and it is refreshed on open and on each
 * UPDATE_Mail_Num event. Sending strips newlines and passes the text through
 * ChatView.FilterContent. GuildControl.SendMail is called only when the result is not empty and
 * mails remain.
 */
using System;
using Com.Game.Module.Chat;
using Com.Game.Module.Waiting;
using PCustomDataType;
using UnityEngine;
using com.game.Public.Message;
using com.game.manager;
using com.game.module.test;

namespace Com.Game.Module.Guild
{
    public class GuildMailView : BaseView<GuildMailView>
    {
        public override string url
        {
            get { return @"UI/Guild/GuildMailView.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        private UILabel lab_surplus;
        private UIInput ipt_content;

        private Button btn_send;

        public override void CloseView()
        {
            base.CloseView();
        }

        protected override void Init()
        {
            this.FindInChild<Button>(@"btn_close").onClick = delegate (UnityEngine.GameObject e)
            {
                this.CloseView();
            };

            this.lab_surplus = this.FindInChild<UILabel>(@"lab_surplus");
            this.ipt_content = this.FindInChild<UIInput>(@"ipt_content");
            // The input is limited to five display lines, and the default text is cleared so the
            // field starts blank.
            this.ipt_content.label.maxLineCount = 5;
            this.ipt_content.defaultText = string.Empty;

            this.btn_send = this.FindInChild<Button>(@"btn_send");
            this.btn_send.onClick = this.OnSendClick;
        }

        protected override void HandleAfterOpenView()
        {
            this.UpdateNum();
        }

        private void UpdateNum()
        {
            bool isPresident = Singleton<GuildMode>.Instance.IsPosition(GuildPosition.President);

            // A president with 2 mails left sees "2/3"; any other member with 1 left sees "1/1".
            this.lab_surplus.text = string.Concat(Singleton<GuildMode>.Instance.mailRemainNum,
                                                  @"/",
                                                  isPresident ? 3 : 1);
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated += this.DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated -= this.DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            if (code == Singleton<GuildMode>.Instance.UPDATE_Mail_Num)
            {
                this.UpdateNum();
            }
        }

        private void OnSendClick(UnityEngine.GameObject go)
        {

            string content = this.ipt_content.label.text;
            // Newlines are removed before filtering, so a message made only of line breaks becomes
            // empty and is rejected.
            content = content.Replace("\n", string.Empty);
            content = Singleton<ChatView>.Instance.FilterContent(content);

            if (string.IsNullOrEmpty(content) || content.Length == 0)
            {
                MessageManager.Show(LanguageManager.GetWord("GuildMailView_100"), MessageManager.ShowType.NORMAL);
                return;
            }

            // The remaining count is checked on the client; with 0 left, a message is shown and no
            // request is sent.
            if (Singleton<GuildMode>.Instance.mailRemainNum > 0)
            {
                Singleton<GuildControl>.Instance.SendMail(content);
                // The waiting view opens right after the send request is issued.
                Singleton<WaitingView>.Instance.OpenView();
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("GuildMailView_200"), MessageManager.ShowType.NORMAL);
            }
        }
    }
}

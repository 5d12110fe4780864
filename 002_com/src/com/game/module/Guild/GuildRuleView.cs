/*
 * Shows the action menu for one guild member. ShowWindow stores the member and opens the view,
 * then HandleAfterOpenView decides which buttons appear from the viewer's and the member's
 * positions. The chat, profile and friend buttons always show; rank change and the assign/kick
 * button depend on rank, and the background height grows to fit them. The assign button's label
 * decides its action, so UpdateInfo and AssignOnClick have to stay in step.
 */
using UnityEngine;
using com.game.module.test;
using com.game.manager;
using com.game.Public.Message;
using Com.Game.Module.Chat;
using Com.Game.Module.Friend;
using Com.Game.Module.Role;
using PCustomDataType;

namespace Com.Game.Module.Guild
{
    public class GuildRuleView : BaseView<GuildRuleView>
    {
        private Button btnClose;
        private UISprite bg;
        private Button btnSiliao;
        private Button btnZiliao;
        private Button btnFriend;
        private Button btnAdjustPos;
        private Button btnAssign;
        private UIGrid grid;

        /// <summary>
        /// Set by ShowWindow before OpenView and read by every handler, so the view has to be
        /// opened through ShowWindow.
        /// </summary>
        private PGuildMember member;
        private bool isTiba = true;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        protected override void Init()
        {
            btnClose = FindInChild<Button>("content/btn_return");
            bg = FindInChild<UISprite>("content/diban");
            btnSiliao = FindInChild<Button>("content/grid/btn_siliao");
            btnZiliao = FindInChild<Button>("content/grid/btn_ziliao");
            btnFriend = FindInChild<Button>("content/grid/btn_friend");
            btnAdjustPos = FindInChild<Button>("content/grid/btn_adjustpos");
            btnAssign = FindInChild<Button>("content/grid/btn_assign");
            grid = FindInChild<UIGrid>("content/grid");
            btnClose.onClick = CloseOnClick;
            btnSiliao.onClick = SiliaoOnClick;
            btnZiliao.onClick = ZiliaoOnClick;
            btnAdjustPos.onClick = AdjustOnClick;
            btnFriend.onClick = FriendOnClick;
            btnAssign.onClick = AssignOnClick;
        }

        private void UpdateInfo()
        {
            GuildPosition memberPosition = (GuildPosition)member.position;
            GuildPosition myPosition = Singleton<GuildMode>.Instance.GetMyPosition();

            // Both optional buttons start hidden, so one member's layout never carries over to the
            // next.
            btnAdjustPos.SetActive(false);
            btnAssign.SetActive(false);

            // A president sees both buttons; the assign button reads GuildView_1500 for a vice
            // president and GuildView_1400 for anyone else.
            if (myPosition == GuildPosition.President)
            {
                btnAdjustPos.SetActive(true);
                btnAssign.SetActive(true);

                if (memberPosition == GuildPosition.VicePresident)
                {
                    btnAssign.label.text = LanguageManager.GetWord("GuildView_1500");
                }
                else
                {
                    btnAssign.label.text = LanguageManager.GetWord("GuildView_1400");
                }
            }
            else if (myPosition == GuildPosition.VicePresident)
            {
                // A vice president gets only the GuildView_1400 button, and only for members below
                // vice president; rank change stays hidden.
                if ((memberPosition != GuildPosition.President) && (memberPosition != GuildPosition.VicePresident))
                {
                    // 他的职位是会长、副会长的话就不显示
                    btnAssign.label.text = LanguageManager.GetWord("GuildView_1400");
                    btnAssign.SetActive(true);
                }
            }

            // The grid is repositioned after the visibility changes, so hidden buttons leave no
            // gap.
            grid.Reposition();

            // Base height for the always-shown buttons, plus 55 for each optional one: a president
            // gets 394, a vice president viewing an ordinary member gets 339, and everyone else
            // gets 284.
            int height = 284;

            if (btnAssign.gameObject.activeSelf)
            {
                height += 55;
            }

            if (btnAdjustPos.gameObject.activeSelf)
            {
                height += 55;
            }

            bg.height = height;
        }

        private void CloseOnClick(GameObject go)
        {
            CloseView();
        }

        protected override void HandleAfterOpenView()
        {
            UpdateInfo();
        }

        private void SiliaoOnClick(GameObject go)
        {
            CloseView();
            Singleton<ChatView>.Instance.OpenPrivateChatView(member.name, member.id);
        }

        private void ZiliaoOnClick(GameObject go)
        {
            CloseView();
            Singleton<OtherInfoView>.Instance.OpenView(member.id);
        }

        private void FriendOnClick(GameObject go)
        {
            // For an existing friend the GuildRuleView_300 message is shown and the menu stays
            // open; otherwise the menu closes and a request is sent.
            if (Singleton<FriendMode>.Instance.findFriend(member.id) != null)
            {
                MessageManager.Show(LanguageManager.GetWord("GuildRuleView_300"), MessageManager.ShowType.NORMAL);
                return;
            }

            CloseView();
            Singleton<FriendControl>.Instance.SendFriendAskInfo(member.id);
        }

        private void AdjustOnClick(GameObject go)
        {
            CloseView();
            Singleton<GuildAdjustPosView>.Instance.ShowWindow(member);
        }

        private void AssignOnClick(GameObject go)
        {
            CloseView();

            // The action is chosen by comparing the label with the GuildView_1400 word set in
            // UpdateInfo; that label means kick, and any other label means assign.
            if (btnAssign.label.text == LanguageManager.GetWord("GuildView_1400"))
            {
                // 踢出公会
                KickOut();
            }
            else
            {
                // 任免
                Assign();
            }
        }

        private void Dismiss()
        {
            // 解散
            Singleton<GuildMode>.Instance.ManageGuild(2, member.id, 0);
        }

        private void KickOut()
        {
            // 踢出公会
            Singleton<GuildMode>.Instance.ManageGuild(3, member.id, 0);
        }

        private void Assign()
        {
            // 任免
            Singleton<GuildMode>.Instance.ManageGuild(0, member.id, 0);
        }


        /// <summary>
        /// The member is stored first because HandleAfterOpenView reads it during OpenView.
        /// </summary>
        public void ShowWindow(PGuildMember member)
        {
            this.member = member;
            OpenView();
        }
    }
}

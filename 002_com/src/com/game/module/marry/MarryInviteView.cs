/*
 * Builds the wedding invite window. Four toggles pick a source list: friends, guild members,
 * current guests or applicants. The matching rows are filtered, sorted online-first and handed to
 * a MarryInvitePanel bound to panel0 or panel1, while an action button changes with the wedding
 * state. Init wires the controls, hides both panels and asks GuildMode, MarryMode and MarryControl
 * for data. Later redraws come from toggle changes and from DataUpdated, which
 * RegisterUpdateHandler subscribes to both modes. curTog, dataList and invitePanel are shared by
 * OnStateChange, UpdatePanel and DataUpdated, so nothing is listed until a toggle has been
 * switched on.
 */
namespace com.game.module.marry
{
    using com.game;
    using com.game.data;
    using com.game.Public.Confirm;
    using com.game.Public.Message;
    using Com.Game.Module.Guild;
    using com.game.manager;
    using com.game.utils;
    using com.game.module.SystemData;
    using com.game.module.test;
    using Com.Game.Module.Friend;
    using com.game.vo;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class MarryInviteView : BaseView<MarryInviteView>
    {

        private UIToggle ckb_hy;
        private UIToggle ckb_zp;
        private UIToggle ckb_bk;
        private UIToggle ckb_sq;
        /// <summary>
        /// The toggle that is currently on. UpdatePanel picks its data source by comparing this
        /// against the four toggle fields, and does nothing while it is null.
        /// </summary>
        private UIToggle curTog;
        private Button btn_ok;
        private Button btn_add;
        private UILabel myInvite;
        private UILabel loveInvite;
        /// <summary>
        /// Reused buffer: UpdatePanel clears and refills it on every redraw before passing it to
        /// invitePanel.SetData.
        /// </summary>
        private List<MarryInviteData> dataList = new List<MarryInviteData>();
        /// <summary>
        /// Created empty in Init and given a GameObject only when OnStateChange attaches panel0 or
        /// panel1.
        /// </summary>
        private MarryInvitePanel invitePanel;

        override public string url
        {
            get { return "UI/Marry/MarryInvite.assetbundle"; }
        }

        override public ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        override public bool isDestroy
        {
            get { return true; }
        }

        protected override void Init()
        {
            this.invitePanel = new MarryInvitePanel();
            this.FindInChild<Button>("btn_close").onClick = delegate (GameObject obj) {
                this.CloseView();
            };
            this.ckb_hy = FindInChild<UIToggle>("left/ckb_hy");
            this.ckb_hy.onStateChange = OnStateChange;
            this.ckb_zp = FindInChild<UIToggle>("left/ckb_zp");
            this.ckb_bk = FindInChild<UIToggle>("left/ckb_bk");
            this.ckb_sq = FindInChild<UIToggle>("left/ckb_sq");
            // All four toggles share one handler, which tells them apart through UIToggle.current.
            this.ckb_hy.onStateChange = ckb_zp.onStateChange = ckb_bk.onStateChange = ckb_sq.onStateChange = OnStateChange;

            btn_ok = FindInChild<Button>("btn_ok");
            btn_ok.onClick = OnOk;
            btn_add = FindInChild<Button>("btn_add");
            btn_add.onClick = AddLimit;
            myInvite = FindInChild<UILabel>("myInvite");
            loveInvite = FindInChild<UILabel>("sheInvite");

            // Sets the button from the wedding state known at open; MarryMode code 2 re-runs this
            // later through DataUpdated.
            SetOkBtnState();
            // These requests only ask for data; the list and labels are drawn later by DataUpdated
            // or a toggle change, not here.
            Singleton<GuildMode>.Instance.CheckMemberInfos();
            Singleton<MarryMode>.Instance.GetMarryInviteData();
            Singleton<MarryControl>.Instance.GetInviteLimitInfo();
            // Both panels start hidden; OnStateChange shows the one that belongs to whichever
            // toggle turns on.
            FindChild("panel0").SetActive(false);
            FindChild("panel1").SetActive(false);
        }

        /// <summary>
        /// Shows the cost of raising the invite limit from price row 4506, using the first number
        /// of its diam list wrapped in NGUI colour tags. MarryControl.IncInviteLimit is called only
        /// if the player confirms.
        /// </summary>
        private void AddLimit(GameObject obj)
        {
            SysPriceVo vo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4506);
            int[] n = StringUtils.GetArrayStringToInt(vo.diam);
            ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("MarryInviteView_100"),
                string.Format("[FED600]{0}[-]", n[0] + LanguageManager.GetWord("MarryInviteView_200"))),
                "OK_CANCEL", () => { Singleton<MarryControl>.Instance.IncInviteLimit(); });
        }

        /// <summary>
        /// Mirrors the branches of SetOkBtnState. On the marry map, state 2 starts the ritual,
        /// closes this view and shows a message; elsewhere, states 2 or 3 move the player to scene
        /// 41000. Other states do nothing here, matching the button being hidden or disabled for
        /// them.
        /// </summary>
        private void OnOk(GameObject obj)
        {
            if (AppMap.Instance.mapParser.IsMarryMap)
            {
                if (Singleton<MarryMode>.Instance.MarryWeddingStateMsg.state == 2)
                {
                    Singleton<MarryControl>.Instance.StartWeddingRitual();
                    CloseView();
                    MessageManager.Show(LanguageManager.GetWord("MarryInviteView_900"), MessageManager.ShowType.NORMAL);
                }
            }
            else if(Singleton<MarryMode>.Instance.MarryWeddingStateMsg.state == 2 ||
                Singleton<MarryMode>.Instance.MarryWeddingStateMsg.state == 3)
            {
                Singleton<com.game.module.map.MapMode>.Instance.changeScene(41000, false, 0, 0);
            }
        }

        /// <summary>
        /// The button is first made visible, then each branch sets its text and enabled flag or
        /// hides it again. On the marry map only state 2 keeps it. Off the map, states 2 or 3 give
        /// an enabled button, state 1 a disabled one, and any other state hides it. For example,
        /// state 1 off the map shows MarryInviteView_500 greyed out.
        /// </summary>
        private void SetOkBtnState()
        {
            btn_ok.SetActive(true);
            if (AppMap.Instance.mapParser.IsMarryMap)
            {
                if (Singleton<MarryMode>.Instance.MarryWeddingStateMsg.state == 2)
                {
                    btn_ok.label.text = LanguageManager.GetWord("MarryInviteView_300");
                    btn_ok.isEnabled = true;
                }
                else
                {
                    btn_ok.SetActive(false);
                }
            }
            else if (Singleton<MarryMode>.Instance.MarryWeddingStateMsg.state == 2 ||
                Singleton<MarryMode>.Instance.MarryWeddingStateMsg.state == 3)
            {
                btn_ok.label.text = LanguageManager.GetWord("MarryInviteView_400");
                btn_ok.isEnabled = true;
            }
            else if (Singleton<MarryMode>.Instance.MarryWeddingStateMsg.state == 1)
            {
                btn_ok.label.text = LanguageManager.GetWord("MarryInviteView_500");
                btn_ok.isEnabled = false;
            }
            else
            {
                btn_ok.SetActive(false);
            }
        }

        /// <summary>
        /// Calls with false are ignored, so only a toggle turning on drives a panel swap and a
        /// redraw.
        /// </summary>
        private void OnStateChange(bool state)
        {
            if (state)
            {
                
                this.curTog = UIToggle.current;
                GameObject item = null;
                // The ckb_sq list uses panel1 and the other three toggles share panel0. Switching
                // among those three keeps the same panel and only refreshes its data.
                if(UIToggle.current == ckb_sq)
                {
                    item = FindChild("panel1");
                }
                else
                {
                    item = FindChild("panel0");
                }
                // The swap is skipped when the panel is already attached. The old panel is hidden
                // before the new one is shown, so only one is active at a time.
                if(item != null && this.invitePanel.gameObject != item)
                {
                    if(this.invitePanel.gameObject != null)
                    {
                        this.invitePanel.gameObject.SetActive(false);
                    }
                    this.invitePanel.gameObject = item;
                    this.invitePanel.gameObject.SetActive(true);
                }
                
                UpdatePanel();
            }
        }

        /// <summary>
        /// Rebuilds dataList from the source chosen by curTog and pushes it to the panel.
        /// DataUpdated also calls this, so it must return early while no toggle is on.
        /// </summary>
        private void UpdatePanel()
        {
            if (this.curTog == null)
                return;
            this.dataList.Clear();
            if (this.curTog == this.ckb_hy)
            {
                // Friends already in MarryGuests and the player's partner (loveId) are left out.
                foreach (var friend in Singleton<FriendMode>.Instance.friendsList)
                {
                    if (CheckIsGuest(friend.roleId))
                        continue;
                    if (friend.roleId == MeVo.instance.loveId)
                        continue;
                    var data = new MarryInviteData();
                    data.txt = friend.name;
                    data.job = friend.job;
                    data.id = friend.roleId;
                    data.lvl = friend.lvl;
                    data.isOnline = friend.isOnline == 1;
                    dataList.Add(data);
                }
            }
            else if (this.curTog == this.ckb_zp)
            {
                // For guild members, guests, the player and the partner are skipped, and a
                // lastLogoutTime of 0 counts as online. A null member list leaves the list empty.
                var fids = Singleton<GuildMode>.Instance.GetGuildMembersList(MeVo.instance.guildId);
                if (fids != null)
                {
                    foreach (var friend in fids)
                    {
                        if (CheckIsGuest(friend.id))
                            continue;
                        if (friend.id == MeVo.instance.Id)
                            continue;
                        if (friend.id == MeVo.instance.loveId)
                            continue;
                        var data = new MarryInviteData();
                        data.txt = friend.name;
                        data.job = friend.job;
                        data.id = friend.id;
                        data.lvl = friend.lvl;
                        data.isOnline = friend.lastLogoutTime == 0;
                        dataList.Add(data);
                    }
                }
            }
            else if (this.curTog == this.ckb_bk)
            {
                // For current guests no id or online flag is set; state is 2 for a guest who has
                // entered and 1 otherwise.
                if (Singleton<MarryMode>.Instance.MarryGuests != null)
                {
                    foreach (var friend in Singleton<MarryMode>.Instance.MarryGuests.Values)
                    {
                        var data = new MarryInviteData();
                        data.txt = friend.name;
                        data.job = friend.job;
                        data.lvl = friend.level;
                        data.state = friend.isEnter ? (byte)2 : (byte)1;
                        dataList.Add(data);
                    }
                }                
            }
            else if (this.curTog == this.ckb_sq)
            {
                // Applicants who are already guests are skipped.
                if (Singleton<MarryMode>.Instance.MarryApplyList != null)
                {
                    foreach (var friend in Singleton<MarryMode>.Instance.MarryApplyList)
                    {
                        if (CheckIsGuest(friend.roleId))
                            continue;
                        var data = new MarryInviteData();
                        data.txt = friend.name;
                        data.job = friend.job;
                        data.id = friend.roleId;
                        data.lvl = friend.level;
                        data.isOnline = friend.isOnline;
                        dataList.Add(data);
                    }
                }                
            }
            // Sorting runs after filtering for all four sources, so the panel always receives
            // online entries first.
            dataList.Sort(MarryInviteSort);
            invitePanel.SetData(dataList);
        }

        /// <summary>
        /// Puts online entries before offline ones and treats two entries with the same flag as
        /// equal. List.Sort is not stable, so the order inside each group can change between
        /// redraws.
        /// </summary>
        private int MarryInviteSort(MarryInviteData vo, MarryInviteData vo2)
        {
            if(vo.isOnline == vo2.isOnline)
            {
                return 0;
            }
            if(vo.isOnline)
            {
                return -1;
            }
            if(vo2.isOnline)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// When MarryGuests is null no id counts as a guest, so this check filters nothing out.
        /// </summary>
        private Boolean CheckIsGuest(ulong id)
        {
            if (Singleton<MarryMode>.Instance.MarryGuests == null)
                return false;
            return Singleton<MarryMode>.Instance.MarryGuests.ContainsKey(id);
        }

        /// <summary>
        /// Both modes feed the same DataUpdated; CancelUpdateHandler removes exactly these two
        /// subscriptions.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<MarryMode>.Instance.dataUpdated += DataUpdated;
            Singleton<GuildMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MarryMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<GuildMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Guild events redraw the list only for UPDATE_GUILD_MEMBERS. MarryMode code 5 redraws the
        /// list, code 6 refreshes the limit button and count labels, and code 2 re-evaluates the
        /// action button. Any other code is ignored.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if(sender == Singleton<GuildMode>.Instance)
            {
                if(code == Singleton<GuildMode>.Instance.UPDATE_GUILD_MEMBERS)
                {
                    UpdatePanel();
                }
            }
            else if(sender == Singleton<MarryMode>.Instance)
            {
                if(code == 5)
                {
                    UpdatePanel();
                }
                else if(code == 6)
                {
                    // The add button shows InviteNum against InviteLimit. myInvite shows the
                    // player's invite and entry counts, and loveInvite shows the Love-prefixed
                    // counts.
                    this.btn_add.label.text = string.Format(LanguageManager.GetWord("MarryInviteView_600"), Singleton<MarryMode>.Instance.InviteNum, Singleton<MarryMode>.Instance.InviteLimit);
                    myInvite.text = string.Format(LanguageManager.GetWord("MarryInviteView_700"), Singleton<MarryMode>.Instance.InviteNum, Singleton<MarryMode>.Instance.EnterNum);
                    loveInvite.text = string.Format(LanguageManager.GetWord("MarryInviteView_800"), Singleton<MarryMode>.Instance.LoveInviteNum, Singleton<MarryMode>.Instance.LoveEnterNum);
                }
                else if(code == 2)
                {
                    SetOkBtnState();
                }
            }
        }
    }
}

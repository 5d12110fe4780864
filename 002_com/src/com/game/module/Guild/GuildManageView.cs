/*
 * Drives the guild management panel. Init looks up each child widget once, wires the click
 * handlers, and hands two child nodes to the GuildApplyView and OtherGuildView singletons, so
 * those panels live inside this one. Each open closes those sub-panels, refills worship time,
 * reward, notice, join type and level limit from GuildMode, and enables the two modify buttons
 * only when CheckPermission passes. While registered, GuildMode's dataUpdated event triggers the
 * same refill for verify-list and worship-reward updates. Join type and level limit are edited
 * locally, kept in range by SetText and sent only by the settings confirm button, and quitting
 * goes through a confirmation node first.
 */
using UnityEngine;
using com.game.module.test;
using com.game.manager;
using com.game.Public.Message;
using Proto;
using com.game.vo;
using Com.Game.Module.Chat;


namespace Com.Game.Module.Guild
{
    public class GuildManageView : BaseView<GuildManageView>
    {
        /// <summary>
        /// Join-rule codes: SetText wraps curGuildType around this 1..3 range, and the value is
        /// sent and stored as a byte.
        /// </summary>
        public const int ACCEPT_TYPE_ALL = 1;
        public const int ACCEPT_TYPE_NEED_AUTH = 2;
        public const int ACCEPT_TYPE_FORBIDDEN = 3;

        private Button btnClose;
        private Button btnOtherGuild;
        private Button btnQuitGuild;
        private Button btnMobaiReward;
        private Button btnApplyGuild;
        private Button btnGuildLog;
        private Button btn_mail;
        private Button btnModifySureMenxun;
        private Button btnModifySureCondition;

        private UISprite hhhd_ApplyGuild;
        private UIInput inpMenxun;
        private UILabel labMobaiedTime;
        private UILabel labMobaiedReward;

        // 工会设置
        private UILabel guildType;
        private UILabel levelLimit;
        private Button btnNextLevel;
        private Button btnPreLevel;
        private Button btnNextType;
        private Button btnPreType;

        /// <summary>
        /// Working copies of the guild's join type and level limit: loaded from the cached guild
        /// info on refresh, changed by the arrow buttons, and sent only by ModifySetOnClick.
        /// </summary>
        private int curGuildType;
        private int curLevelLimit;

        // 确认退出
        private GameObject quitGuildTip;
        private Button btnQuitGuild1;
        private Button btnQuitGuild2;
        private Button btnQuitGuildSure;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        protected override void Init()
        {
            btnOtherGuild = FindInChild<Button>("qita/btn_other");
            btnQuitGuild = FindInChild<Button>("qita/btn_tuichu");
            btnMobaiReward = FindInChild<Button>("mobai/btn_reward");
            btnApplyGuild = FindInChild<Button>("qita/btn_apply");
            btnGuildLog = FindInChild<Button>("qita/btn_log");
            hhhd_ApplyGuild = FindInChild<UISprite>("qita/btn_apply/hhhd");
            btnClose = FindInChild<Button>("btn_close");
            btn_mail = FindInChild<Button>("qita/btn_mail");

            btnModifySureMenxun = FindInChild<Button>("xiugai-menxun/btn_modify");
            btnModifySureCondition = FindInChild<Button>("shezhi/btn_modify");
            inpMenxun = FindInChild<UIInput>("xiugai-menxun/inp_menxun");
            // Caps the notice display at three lines; the submitted text is separately limited to
            // 20 characters in ModifySureOnClick.
            inpMenxun.label.maxLineCount = 3;
            btnModifySureMenxun.onClick = ModifySureOnClick;

            labMobaiedTime = FindInChild<UILabel>("mobai/time");
            labMobaiedReward = FindInChild<UILabel>("mobai/reward");

            // 工会设置
            guildType = FindInChild<UILabel>("shezhi/zplx/label");
            levelLimit = FindInChild<UILabel>("shezhi/djxz/label");
            btnNextLevel = FindInChild<Button>("shezhi/djxz/btn_next");
            btnPreLevel = FindInChild<Button>("shezhi/djxz/btn_pre");
            btnNextType = FindInChild<Button>("shezhi/zplx/btn_next");
            btnPreType = FindInChild<Button>("shezhi/zplx/btn_pre");

            btnModifySureCondition.onClick = ModifySetOnClick;
            btnNextLevel.onClick = NextLevelOnClick;
            btnPreLevel.onClick = PreLevelOnClick;
            btnNextType.onClick = NextTypeOnClick;
            btnPreType.onClick = PreTypeOnClick;

            // 确认退出工会
            quitGuildTip = FindChild("tuichu");
            btnQuitGuild1 = FindInChild<Button>("tuichu/content/btn_cancel");
            btnQuitGuild2 = FindInChild<Button>("tuichu/btn_return");
            btnQuitGuildSure = FindInChild<Button>("tuichu/content/btn_sure");
            // The cancel button and the return button both only hide the confirmation node.
            btnQuitGuild1.onClick = btnQuitGuild2.onClick = QuitGuildOnClick;
            btnQuitGuildSure.onClick = QuitGuildSureOnClick;
            // Starts hidden, so the confirmation appears only after LeaveOnClick.
            quitGuildTip.SetActive(false);

            // These singleton views take this panel's child nodes as their game objects, so they
            // open and close inside it; HandleAfterOpenView closes them on every open.
            Singleton<GuildApplyView>.Instance.gameObject = FindChild("rpsq");
            Singleton<OtherGuildView>.Instance.gameObject = FindChild("zplb");

            btnOtherGuild.onClick = OtherGuildOnClick;
            btnQuitGuild.onClick = LeaveOnClick;
            btnMobaiReward.onClick = MobaiRewardOnClick;
            btnApplyGuild.onClick = ApplyGuildOnClick;
            btnGuildLog.onClick = GuildLogOnClick;
            btnClose.onClick = CloseOnClick;
            btn_mail.onClick = OnMailClick;
        }

        private void OnMailClick(GameObject go)
        {
            // 只有工会会长和工会副会长才允许使用工会邮件
            bool isPresident = Singleton<GuildMode>.Instance.IsPosition(GuildPosition.President);
            bool isVicePresident = Singleton<GuildMode>.Instance.IsPosition(GuildPosition.VicePresident);
            
            // Anyone who is neither president nor vice president gets the GuildManageView_900
            // message, and the mail view does not open.
            if (!isPresident && !isVicePresident)
            {
                MessageManager.Show(LanguageManager.GetWord("GuildManageView_900"), MessageManager.ShowType.NORMAL);
                return;
            }

            Singleton<GuildMailView>.Instance.OpenView();
        }

        /// <summary>
        /// 设置文字
        /// </summary>
        private void SetText()
        {
            // Type wraps around: 3 plus one gives 4, which resets to 1; 1 minus one gives 0, which
            // resets to 3.
            if (curGuildType > ACCEPT_TYPE_FORBIDDEN)
            {
                curGuildType = ACCEPT_TYPE_ALL;
            }

            if (curGuildType < ACCEPT_TYPE_ALL)
            {
                curGuildType = ACCEPT_TYPE_FORBIDDEN;
            }

            // Level limit clamps instead of wrapping: 100 plus one gives 101, pinned back to 100,
            // and 20 minus one stays 20, which also keeps it inside byte range for the cast in
            // ModifySetOnClick.
            if (curLevelLimit < 20)
            {
                curLevelLimit = 20;
            }

            if (curLevelLimit > 100)
            {
                curLevelLimit = 100;
            }

            // The label key is built from the number, e.g. type 2 reads the word for
            // "Guild.AceeptType2".
            guildType.text = LanguageManager.GetWord("Guild.AceeptType" + curGuildType);
            levelLimit.text = curLevelLimit.ToString();
        }

        private void NextLevelOnClick(GameObject go)
        {
            // The arrow buttons only edit the local copy and redraw; nothing is sent until the
            // settings confirm button is pressed.
            curLevelLimit++;
            SetText();
        }

        private void PreLevelOnClick(GameObject go)
        {
            curLevelLimit--;
            SetText();
        }

        private void NextTypeOnClick(GameObject go)
        {
            curGuildType++;
            SetText();
        }

        private void PreTypeOnClick(GameObject go)
        {
            curGuildType--;
            SetText();
        }

        // 修改工会设置
        private void ModifySetOnClick(GameObject go)
        {
            // Permission is checked again here, even though HandleAfterOpenView already disables
            // this button for members without it.
            if (Singleton<GuildMode>.Instance.CheckPermission())
            {
                Singleton<GuildMode>.Instance.ModifySetting(0, (byte)curGuildType, (byte)curLevelLimit);

                // After sending, the same values are written into the cached guild info so a later
                // refresh shows them without waiting for a server update; the GuildManageView_100
                // message is shown right after sending.
                GuildBasicInfoMsg_31_6 item = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId);

                if (item != null && item.info != null)
                {
                    item.info.type = (byte)curGuildType;
                    item.info.lvlLimit = (byte)curLevelLimit;
                    SetText();
                }
                MessageManager.Show(LanguageManager.GetWord("GuildManageView_100"), MessageManager.ShowType.NORMAL);
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("GuildManageView_200"), MessageManager.ShowType.NORMAL);
            }
        }

        public override void RegisterUpdateHandler()
        {
            // Both handlers listen to the same event and each filters by its own update type;
            // CancelUpdateHandler removes both so refreshes stop once the view is closed.
            Singleton<GuildMode>.Instance.dataUpdated += UpdateMyGuildVerifyListHandle;
            Singleton<GuildMode>.Instance.dataUpdated += UpdateRewardHandle;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated -= UpdateMyGuildVerifyListHandle;
            Singleton<GuildMode>.Instance.dataUpdated -= UpdateRewardHandle;
        }

        private void UpdateMyGuildVerifyListHandle(object sender, int type)
        {
            if (Singleton<GuildMode>.Instance.UPDATE_VERIFY_LIST == type)
            {
                UpdateMyGuildVerifyList();
            }
        }

        /// <summary>
        /// A worship reward update reruns the full refresh, not only the reward labels.
        /// </summary>
        private void UpdateRewardHandle(object sender, int type)
        {
            if (Singleton<GuildMode>.Instance.UPDATE_MOBAI_REWARD == type)
            {
                UpdateMyGuildVerifyList();
            }
        }

        /// <summary>
        /// Rebuilds the panel from GuildMode state; reloading type and limit from the cached guild
        /// info replaces any arrow edits that were not yet sent.
        /// </summary>
        private void UpdateMyGuildVerifyList()
        {
            labMobaiedTime.text = LanguageManager.GetWord("GuildManageView_300") + Singleton<GuildMode>.Instance.worshipedTime;
            labMobaiedReward.text = Singleton<GuildMode>.Instance.worshipReward.ToString();

            // The hhhd sprite on the apply button shows only when this member has permission and
            // the verify list is non-empty.
            NGUITools.SetActive(hhhd_ApplyGuild, Singleton<GuildMode>.Instance.CheckPermission() && Singleton<GuildMode>.Instance.VerifyList.Count > 0);

            GuildBasicInfoMsg_31_6 item = Singleton<GuildMode>.Instance.GetGuildItem(MeVo.instance.guildId);

            // If the guild info is not cached yet, the notice and settings keep their previous
            // values.
            if (item != null && item.info != null)
            {
                inpMenxun.text = item.info.notice;
                curGuildType = item.info.type;
                curLevelLimit = item.info.lvlLimit;
                SetText();
            }
        }

        private void LeaveOnClick(GameObject go)
        {
            // Leaving takes two clicks: this only shows the confirmation, and only
            // btnQuitGuildSure calls LeaveGuild.
            quitGuildTip.SetActive(true);
        }

        private void QuitGuildOnClick(GameObject go)
        {
            quitGuildTip.SetActive(false);
        }

        private void QuitGuildSureOnClick(GameObject go)
        {
            quitGuildTip.SetActive(false);
            LeaveGuild();
        }

        private void CloseOnClick(GameObject go)
        {
            CloseView();
        }

        private void ModifySureOnClick(GameObject go)
        {
            // The text is trimmed, then checked against the filter before newlines are removed;
            // the 20-character limit is counted after removal, so "ab\ncd" counts as 4.
            string notice = inpMenxun.label.text.Trim();

            if (Singleton<ChatView>.Instance.ContainsFilter(notice))
            {
                MessageManager.Show(LanguageManager.GetWord("GuildManageView_400"), MessageManager.ShowType.NORMAL);
                return;
            }

            notice = notice.Replace("\n", string.Empty);
            int length = notice.Length;

            if (length > 20)
            {
                MessageManager.Show(LanguageManager.GetWord("GuildManageView_500"), MessageManager.ShowType.NORMAL);
                return;
            }

            // A permitted notice is sent through ModifyGuildNotice; unlike ModifySetOnClick, no
            // cached guild info is updated here.
            if (Singleton<GuildMode>.Instance.CheckPermission())
            {
                Singleton<GuildMode>.Instance.ModifyGuildNotice(notice);
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("GuildManageView_600"), MessageManager.ShowType.NORMAL);
            }
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();

            // Sub-panels are closed first, so the view always opens on its main page.
            Singleton<GuildApplyView>.Instance.CloseView();
            Singleton<OtherGuildView>.Instance.CloseView();
            UpdateMyGuildVerifyList();

            // Members without permission see both modify buttons grayed out and disabled.
            bool hasPower = Singleton<GuildMode>.Instance.CheckPermission();
            btnModifySureMenxun.label.color = btnModifySureCondition.label.color = hasPower ? Color.white : Color.gray;
            NGUITools.SetButtonEnabled(btnModifySureMenxun, hasPower);
            NGUITools.SetButtonEnabled(btnModifySureCondition, hasPower);
        }

        private void LeaveGuild()
        {
            Singleton<GuildMode>.Instance.LeaveGuild();
        }

        private void OtherGuildOnClick(GameObject go)
        {
            Singleton<OtherGuildView>.Instance.OpenView();
        }

        private void SettingOnClick(GameObject go)
        {
            // GuildSetView opens only with permission; otherwise the GuildManageView_700 message
            // is shown.
            if (Singleton<GuildMode>.Instance.CheckPermission())
            {
                Singleton<GuildSetView>.Instance.OpenView();
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("GuildManageView_700"), MessageManager.ShowType.NORMAL);
            }
        }

        private void MobaiRewardOnClick(GameObject go)
        {
            // This only requests the worship reward; the labels change when GuildMode raises
            // UPDATE_MOBAI_REWARD.
            Singleton<GuildMode>.Instance.GetMobaiReward();
        }

        private void ApplyGuildOnClick(GameObject go)
        {
            // Application review opens only with permission; otherwise the GuildManageView_800
            // message is shown.
            if (Singleton<GuildMode>.Instance.CheckPermission())
            {
                Singleton<GuildApplyView>.Instance.OpenView();
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("GuildManageView_800"), MessageManager.ShowType.NORMAL);
            }
        }

        private void GuildLogOnClick(GameObject go)
        {
            Singleton<GuildLogView>.Instance.OpenView();
        }
    }

}

/*
 * Fills the guild window from GuildMode and redraws it on GuildMode's update events. Each time the
 * window opens it requests the guild info, the member list and the applications, and draws
 * whatever members are already cached. When guildId is 0 it also requests page 1 of the guild
 * list. MembersUpdated then redraws the part named by each update code. Both grids grow by cloning
 * a hidden template item and reuse earlier clones, so rows are never destroyed: spare member rows
 * are hidden and spare guild rows are given null.
 */
using System.Collections.Generic;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using UnityEngine;

namespace Com.Game.Module.Guild
{
    /// <summary>
    /// The guild window: it hands its child nodes to the panels that open inside it, lists the
    /// members of the player's guild (for a role with none, the guilds it may apply to), and shows the
    /// pray page (its times today, 31_39; a prayer, 31_40) from its button or when opened through OpenQifuView.
    /// </summary>
    public class GuildView : BaseView<GuildView>
    {
        private GameObject memberItemObj;
        private UIGrid memberGrid;
        private GameObject qifu;
        /// <summary>
        /// Set by OpenQifuView when the window still has to open; HandleAfterOpenView shows the
        /// pray page once and clears it.
        /// </summary>
        private bool showQifu;
        /// <summary>
        /// Grows only; rows past the current member count are kept and hidden.
        /// </summary>
        private readonly List<GuildMemberItem> memberItems = new List<GuildMemberItem>();
        private GameObject join;
        private UIGrid guildGrid;
        private GameObject guildItemObj;
        private readonly List<GuildItem> guildItems = new List<GuildItem>();

        public override string url
        {
            get { return "UI/Guild/GuildView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        protected override void Init()
        {
            Singleton<GuildManageView>.Instance.gameObject = FindChild("manage");
            Singleton<GuildRuleView>.Instance.gameObject = FindChild("rule");
            Singleton<GuildAdjustPosView>.Instance.gameObject = FindChild("adjustpos");
            Singleton<GuildSetView>.Instance.gameObject = FindChild("set");
            Singleton<GuildLogView>.Instance.gameObject = FindChild("log");
            MobaiAlertView.Instance.Init(FindChild("mobai"));
            qifu = FindChild("qifu");
            memberGrid = FindInChild<UIGrid>("members/grid");
            memberItemObj = FindChild("members/grid/item");
            // The template is hidden so that only the clones made in ShowMembers appear in the
            // grid.
            memberItemObj.SetActive(false);
            // a role with no guild (GuildBattlePanel's join button leads here) applies to one of the listed guilds
            join = FindChild("join");
            guildGrid = FindInChild<UIGrid>("join/grid");
            guildItemObj = FindChild("join/grid/item");
            guildItemObj.SetActive(false);
            FindInChild<Button>("btn_close").onClick = go => CloseView();
            FindInChild<Button>("btn_manage").onClick = go => Singleton<GuildManageView>.Instance.OpenView();
            FindInChild<Button>("btn_skill").onClick = go => Singleton<GuildSkillView>.Instance.OpenView();
            FindInChild<Button>("btn_qifu").onClick = go => ShowQifu();
            FindInChild<Button>("qifu/btn_close").onClick = go => qifu.SetActive(false);
            // This only sends the request; the times label changes when UPDATE_PRAY comes back.
            FindInChild<Button>("qifu/btn_pray").onClick = go => Singleton<GuildMode>.Instance.Pray();
        }

        public void OpenQifuView()
        {
            showQifu = true;
            // When the window is already open the pray page is shown at once; otherwise the flag
            // makes HandleAfterOpenView show it after opening.
            if (IsOpened)
            {
                ShowQifu();
            }
            else
            {
                OpenView();
            }
        }

        protected override void HandleAfterOpenView()
        {
            // Hidden on every open so the pray page only appears when it was asked for.
            qifu.SetActive(false);
            if (showQifu)
            {
                ShowQifu();
            }
            showQifu = false;
            GuildMode mode = Singleton<GuildMode>.Instance;
            mode.RequestGuildInfo();
            mode.GetGuildMembersInfo(MeVo.instance.guildId);
            mode.VerifyGuildList();
            // Draws the cached members right away; the requests above bring a redraw when
            // UPDATE_GUILD_MEMBERS arrives.
            ShowMembers();
            join.SetActive(MeVo.instance.guildId == 0);
            if (MeVo.instance.guildId == 0)
            {
                mode.GetOtherGuildInfo(1, false);
            }
        }

        public override void RegisterUpdateHandler()
        {
            // Paired with CancelUpdateHandler, which removes the same handler, so the handler is
            // not added twice.
            Singleton<GuildMode>.Instance.dataUpdated += MembersUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated -= MembersUpdated;
        }

        private void ShowQifu()
        {
            qifu.SetActive(true);
            Singleton<GuildMode>.Instance.RequestPrayInfo();
        }

        private void MembersUpdated(object sender, int code)
        {
            if (code == Singleton<GuildMode>.Instance.UPDATE_PRAY)
            {
                // prayTimes and maxPrayTimes fill placeholders 0 and 1 of the localized format
                // text.
                FindInChild<UILabel>("qifu/times").text = string.Format(com.game.manager.LanguageManager.GetWord("GuildView_2100"), Singleton<GuildMode>.Instance.prayTimes, Singleton<GuildMode>.Instance.maxPrayTimes);
            }
            else if (code == Singleton<GuildMode>.Instance.UPDATE_GUILD_MEMBERS || code == Singleton<GuildMode>.Instance.UPDATE_GUILD_INFO)
            {
                ShowMembers();
            }
            else if (code == Singleton<GuildMode>.Instance.UPDATE_OTHERGUILD_LIST && MeVo.instance.guildId == 0)
            {
                ShowGuilds();
            }
        }

        private void ShowGuilds()
        {
            List<PGuildBase> list = Singleton<GuildMode>.Instance.OtherGuildListWithoutMe;
            // Example: with 5 rows and 3 guilds no rows are added, rows 0 to 2 get guilds, and
            // rows 3 and 4 are given null.
            while (guildItems.Count < list.Count)
            {
                GuildItem item = new GuildItem();
                item.Init(NGUITools.AddChild(guildGrid.gameObject, guildItemObj));
                // Each clone is named after its index at the time it is created.
                item.guildGameObejct.name = guildItems.Count.ToString();
                guildItems.Add(item);
            }
            for (int i = 0; i < guildItems.Count; i++)
            {
                guildItems[i].SetGuildInfo(i < list.Count ? list[i] : null);
            }
            guildGrid.Reposition();
        }

        private void ShowMembers()
        {
            List<PGuildMember> list = Singleton<GuildMode>.Instance.GetGuildMembersList(MeVo.instance.guildId);
            int count = list == null ? 0 : list.Count;
            // Example: with 4 rows and 6 members two clones are added; with 6 rows and 4 members
            // rows 4 and 5 are hidden.
            while (memberItems.Count < count)
            {
                GuildMemberItem item = new GuildMemberItem();
                item.Init(NGUITools.AddChild(memberGrid.gameObject, memberItemObj));
                memberItems.Add(item);
            }
            for (int i = 0; i < memberItems.Count; i++)
            {
                if (i < count)
                {
                    memberItems[i].SetMemberInfo(list[i]);
                }
                else
                {
                    memberItems[i].guildMemberGameObejct.SetActive(false);
                }
            }
            memberGrid.Reposition();
        }
    }
}

using System.Collections.Generic;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using UnityEngine;

namespace Com.Game.Module.Guild
{
    /// <summary>
    /// The guild window: it hands its child nodes to the panels that open inside it, lists the
    /// members of the player's guild, and shows the pray page when opened through OpenQifuView.
    /// </summary>
    public class GuildView : BaseView<GuildView>
    {
        private GameObject memberItemObj;
        private UIGrid memberGrid;
        private GameObject qifu;
        private bool showQifu;
        private readonly List<GuildMemberItem> memberItems = new List<GuildMemberItem>();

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
            memberItemObj.SetActive(false);
            FindInChild<Button>("btn_close").onClick = go => CloseView();
            FindInChild<Button>("btn_manage").onClick = go => Singleton<GuildManageView>.Instance.OpenView();
            FindInChild<Button>("btn_skill").onClick = go => Singleton<GuildSkillView>.Instance.OpenView();
            FindInChild<Button>("btn_qifu").onClick = go => qifu.SetActive(true);
        }

        public void OpenQifuView()
        {
            showQifu = true;
            if (IsOpened)
            {
                qifu.SetActive(true);
            }
            else
            {
                OpenView();
            }
        }

        protected override void HandleAfterOpenView()
        {
            qifu.SetActive(showQifu);
            showQifu = false;
            GuildMode mode = Singleton<GuildMode>.Instance;
            mode.RequestGuildInfo();
            mode.GetGuildMembersInfo(MeVo.instance.guildId);
            mode.VerifyGuildList();
            ShowMembers();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated += MembersUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildMode>.Instance.dataUpdated -= MembersUpdated;
        }

        private void MembersUpdated(object sender, int code)
        {
            if (code == Singleton<GuildMode>.Instance.UPDATE_GUILD_MEMBERS || code == Singleton<GuildMode>.Instance.UPDATE_GUILD_INFO)
            {
                ShowMembers();
            }
        }

        private void ShowMembers()
        {
            List<PGuildMember> list = Singleton<GuildMode>.Instance.GetGuildMembersList(MeVo.instance.guildId);
            int count = list == null ? 0 : list.Count;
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

/*
 * Guild battle panel (panel 75) with two layouts chosen by GuildBattleMode.Type: type 1 shows the
 * score rank, the team list and matching, and type 2 shows the promotion versus list with a button
 * that opens the stronghold view. Init binds the widgets, fills four reward slots from config, and
 * picks the starting team status from GuildBattleMode.teamInfo. HandleAfterOpenView resets the
 * mode's paging and requests self info, the rank list and the team list. It then starts a
 * 10-second timer chain that keeps refreshing the rank and self info while the rank section is
 * visible and the event is running. DataUpdated sends the mode codes to the redraw methods, and
 * the private status property switches between the team list and the team view.
 */
using com.game.data;
using com.game.manager;
using com.game.Public.Message;
using com.game.sound;
using com.u3d.bases.debug;
using System.Collections.Generic;
using com.game.vo;
using com.game.utils;
using com.game.Public.Confirm;
using ConfirmMgr = com.game.Public.Confirm.ConfirmMgr;
using ClickType = com.game.Public.Confirm.ClickCallback;
using System;
using com.game.module.test;
using Com.Game.Module.TeamCopy;
using com.game.module.effect;
using Assets.Scripts.com.game.consts;
using com.game.Public.Rules;
using com.game.module.map;
using Com.Game.Module.Chat;
using com.game.consts;

using UnityEngine;
using Proto;
using PCustomDataType;

namespace com.game.module.GuildBattle
{
    public class GuildBattlePanel : BaseView<GuildBattlePanel>
    {
        /// <summary>
        /// No_Team shows the team list to join or create a team; JoinTeam shows the current team's
        /// view.
        /// </summary>
        enum VIEW_STATUS
        {
            No_Team,
            JoinTeam
        }

        //当前视图状态
        private VIEW_STATUS _status;


        //排行
        private UIGrid rankGrid;
        private GameObject rankItemTemplate;

        private UILabel lab_myGuildRank;
        private UILabel lab_matching;
        private UILabel lab_myGuildScore;
        private UISlider winBar;

        private Button btn_create;
        private Button btn_refresh;
        private Button btn_match;

        //队伍列表
        private UIGrid teamGrid;
        private GameObject teamItemTempleate;

        List<ItemContainer> rewardList;
        GuildFTeam guildFteamView;


        UIWidgetContainer rankMoreLink;

        #region
        UIWidgetContainer teamMoreLink;
        #endregion



        //队伍界面
        GameObject teamView;
        GameObject teamListView;
        Button btn_liaotian;

        //匹配中的界面
        public GameObject matching;
        private UILabel matchTime;
        Button btnCancel;

        /// <summary>
        /// Gates the team list: always true for type 1; for type 2 it becomes true when any versus
        /// item's SetInfo returns true.
        /// </summary>
        bool IsMyVsOpen=false;

        private UIWidgetContainer GuiZeShuoMing;

        private GameObject noneTeam;
        private GameObject noneGuild;
        private Button btn_joinGuild;

        /// <summary>
        /// Minimum number of seconds between accepted clicks on the refresh button.
        /// </summary>
        const float RefreshTime = 5;
        float lastRefreshTime = 0;

        #region
        private List<GuildBattleTeamItem> teamItemList = new List<GuildBattleTeamItem>();
        #endregion

        private List<GuildBattleRankItem> rankItemList = new List<GuildBattleRankItem>();
        private List<GuildBattleVsItem> vsItemList = new List<GuildBattleVsItem>();

        private GameObject rank;
        private GameObject promotion;
        private UIGrid vsGrid;
        private GameObject vsTempleate;
        private UILabel proTitle;
        private GameObject none;
        private UILabel labNone;

        private float nextShowTipsTime;


        public override string url
        {
            get { return "UI/GuildBattle/GuildBattlePanel.assetbundle"; }
        }


        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }


        public override bool IsFullUI
        {
            get { return false; }
        }


        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }


        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override int panelID
        {
            get { return 75; }
        }

        protected override void Init()
        {
            // Closing goes through QuitTeam, which asks for confirmation first when the player is
            // in a team.
            FindInChild<Button>("btn_close").onClick = delegate(GameObject e)
            {
                QuitTeam();
            };

            rank = FindChild("rank");
            promotion = FindChild("promotion");
            vsGrid = FindInChild<UIGrid>("promotion/list/grid");
            vsTempleate = FindChild("promotion/list/grid/0");
            proTitle = FindInChild<UILabel>("promotion/title");
            // The template is not a pure prototype: UpdateVsList uses it as the first versus item
            // and clones it for the rest.
            vsTempleate.SetActive(false);

            lab_myGuildRank = FindInChild<UILabel>("rank/lab_myGuildRank");
            lab_matching = FindInChild<UILabel>("rank/lab_matching");
            lab_myGuildScore = FindInChild<UILabel>("rank/lab_myGuildScore");
            winBar = FindInChild<UISlider>("rank/winBar");

            rankGrid = FindInChild<UIGrid>("rank/panel/grid");
            // Besides this template, the grid holds pre-placed children named "01" to "03" that
            // UpdateRankList uses for the top three places.
            rankItemTemplate = FindChild("rank/panel/grid/item");
            rankItemTemplate.SetActive(false);

            rankMoreLink = FindInChild<UIWidgetContainer>("rank/panel/grid/more");
            rankMoreLink.onClick = OnGetMoreRankList;
            rankMoreLink.SetActive(false);

            teamListView = FindChild("teamList");
            btn_create = FindInChild<Button>("teamList/btn_create");
            btn_create.onClick = OnCreateTeam;

            btn_refresh = FindInChild<Button>("teamList/btn_refresh");
            btn_refresh.onClick = OnRefreshTeamList;

            btn_match = FindInChild<Button>("btn_match");
            btn_match.SetActive(false);

            teamGrid = FindInChild<UIGrid>("teamList/panel/teamGrid");
            teamItemTempleate = FindChild("teamList/panel/teamGrid/item");
            teamItemTempleate.SetActive(false);

            #region
            teamMoreLink = FindInChild<UIWidgetContainer>("teamList/panel/teamGrid/more");
            teamMoreLink.onClick = OnGetMoreTeamList;
            teamMoreLink.SetActive(false);
            #endregion

            btn_liaotian = FindInChild<Button>("matching/btn_liaotian");
            btn_liaotian.onClick = this.OnOpenChat;

			GuiZeShuoMing = FindInChild<UIWidgetContainer>("rule");
			GuiZeShuoMing.onClick = delegate(GameObject go) 
			{ 
				RulesView.instance.ShowWindow(panelID);
			};
            
            rewardList = new List<ItemContainer>();
            List<SysGuildWarRewardVo> list = BaseDataMgr.instance.GetDataListByType<SysGuildWarRewardVo>();
            // Slots item1 to item4 take config rows 0 to 3; each goods string is parsed to ints,
            // where the first is the goods id and the second the count, so fewer than four rows
            // throws.
            for (int i = 1; i < 5; ++i)
            {
                ItemContainer item = FindChild("rank/rewardGrid/item" + i).AddMissingComponent<ItemContainer>().initContainer();
                rewardList.Add(item);

                SysGuildWarRewardVo vo = list[i - 1];
                int[] reward = StringUtils.GetStringToInt(vo.goods);
                item.setGoods((uint)reward[0], 0, true);
                item.setItemCount((uint)reward[1], true);
                item.updateGoodsSprite();
            }           

            teamView = FindChild("teamView");
            guildFteamView = new GuildFTeam(teamView, OnTeamQuit);
            teamView.SetActive(false);
            // _status starts as No_Team (the enum default), so assigning No_Team here returns
            // early in the setter and shows nothing; the visibility lines below set up that case
            // instead.
            if (Singleton<GuildBattleMode>.Instance.teamInfo == null)
            {
                status = VIEW_STATUS.No_Team;
            }
            else
            {
                status = VIEW_STATUS.JoinTeam;
                UpdateTeamInfo();
            }

            // Type 1 starts matching and shows the matching overlay; any other type opens the
            // stronghold view. Both show a message and stop if the event has not started.
            btn_match.onClick = delegate (GameObject e) 
            {
                if (GuildBattleMode.Type == 1)
                {
                    if (!GuildBattleMode.IsStart)
                    {
                        MessageManager.Show(LanguageManager.GetWord("GuildBattlePanel_100"));
                        return;
                    }
                    Singleton<GuildBattleControl>.Instance.StartMatch();
                    ShowMatchView(true);
                }                
                else
                {
                    if(!GuildBattleMode.IsStart)
                    {
                        MessageManager.Show(LanguageManager.GetWord("GuildBattlePanel_200"));
                        return;
                    }
                    Singleton<GuildStrongholdView>.Instance.OpenView();
                }
            };

            matching = FindChild("matching/matching");
            matchTime = FindInChild<UILabel>("matching/matching/time");
            matching.SetActive(false);
            btnCancel = FindInChild<Button>("matching/matching/btn_cel");
            btnCancel.onClick = delegate(GameObject obj)
            {
                Singleton<GuildBattleControl>.Instance.CancelMatch();
                ShowMatchView(false);
            };

			noneGuild = FindChild("GuildNone");
			none = FindChild("none");
			labNone = FindInChild<UILabel>("none/desc");
			none.SetActive(false);
            btn_joinGuild = FindInChild<Button>("GuildNone/btn_joinGuild");
            btn_joinGuild.onClick = AddGuildClick;

            noneTeam = FindChild("teamList/TeamNone");
            noneTeam.SetActive(false);
            // A player without a guild (guildId 0) sees the join-guild prompt instead of the team
            // list.
            if (MeVo.instance.guildId == 0)
            {
                noneGuild.SetActive(true);
                teamListView.SetActive(false);
            }
            else
            {
				noneGuild.SetActive(false);
            }

            // Type 2 never shows the team list at open time; for type 1 the team list appears only
            // when ShowTips is true, and "none" is shown otherwise.
            if (GuildBattleMode.Type == 2)
            {
                none.SetActive(status == VIEW_STATUS.No_Team);
                teamListView.SetActive(false);
            }
            else
            {
                none.SetActive(!Singleton<GuildBattleMode>.Instance.ShowTips && status == VIEW_STATUS.No_Team);
                teamListView.SetActive(Singleton<GuildBattleMode>.Instance.ShowTips && status == VIEW_STATUS.No_Team);
            }
            IsMyVsOpen = GuildBattleMode.Type == 1;


            
        }

        /// <summary>
        /// Until the mode's Flag is set, this panel is not shown and the rank view opens in its
        /// place.
        /// </summary>
        public override void OpenView()
        {
            if (!GuildBattleMode.Flag)
            {
                Singleton<GuildBattleRankView>.Instance.OpenView();
                return;
            }
            base.OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            // Word 300 is used for type 2 and word 400 for every other type, matching the two
            // layouts toggled below.
            btn_match.label.text = GuildBattleMode.Type == 2 ? LanguageManager.GetWord("GuildBattlePanel_300") : LanguageManager.GetWord("GuildBattlePanel_400");
            rank.SetActive(GuildBattleMode.Type == 1);
            promotion.SetActive(GuildBattleMode.Type == 2);

            // Resets the mode's paging so the requested lists are drawn again from their first
            // page.
            Singleton<GuildBattleMode>.Instance.ResetViewData();

            Singleton<GuildBattleControl>.Instance.RequestSelfInfo();
            Singleton<GuildBattleControl>.Instance.RequestRankList();

            if (MeVo.instance.guildId != 0)
            {
                Singleton<GuildBattleControl>.Instance.RequestTeamList();
            }

            // Cancelling before scheduling keeps a single refresh chain running even when this
            // runs again from UpdateState.
            vp_Timer.CancelAll("RefreshGuildBattleViewData");
            vp_Timer.In(10, RefreshGuildBattleViewData);
        }

        private void SetNextOpentime()
        {
            labNone.text = Singleton<GuildBattleMode>.Instance.GetNextOpenDesc();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<GuildBattleMode>.Instance.dataUpdated += DataUpdated;
            Singleton<TeamCopyMode>.Instance.dataUpdated += DataUpdated;
            Singleton<MapMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<GuildBattleMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<TeamCopyMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<MapMode>.Instance.dataUpdated -= DataUpdated;
        }

        /// <summary>
        /// Only events from the three modes subscribed in RegisterUpdateHandler are handled;
        /// unknown codes are ignored.
        /// </summary>
        public override void DataUpdated(object sender, int code)
        {
            if (sender == Singleton<GuildBattleMode>.Instance)
            {
                switch (code)
                {
                    case GuildBattleMode.UPDATE_MY_INFO:
                        UpdateMyInfo();
                        break;

                    case GuildBattleMode.UPDATE_TEAM_LIST:
                        UpdateTeamList();
                        break;

                    case GuildBattleMode.UPDATE_RANK_LIST:
                        UpdateRankList();
                        break;

                    case GuildBattleMode.UPDATE_JOIN_TEAM:
                        UpdateTeamInfo();
                        break;

                    case GuildBattleMode.UPDATE_STATE:
                        UpdateState();
                        break;

                    case GuildBattleMode.UPDATE_VS_LIST:
                        UpdateVsList();
                        break;
                }
            }
            else if (sender == Singleton<TeamCopyMode>.Instance)
            {
                switch (code)
                {
                    // TeamCopyMode code 6 means the team is gone: teamInfo is dropped, the panel
                    // switches back to the team list and refetches it.
                    case 6:
                        Singleton<GuildBattleMode>.Instance.teamInfo = null;
                        status = VIEW_STATUS.No_Team;
                        RefreshTeamList();
                        break;
                }
            }
            else if (sender == Singleton<MapMode>.Instance)
            {
                switch (code)
                {
                    // MapMode code 40010 refreshes the data only when the current map is not a
                    // guild war map.
                    case 40010:
                        if (!Singleton<GuildBattleMode>.Instance.IsGuildWarMap())
                        {
                            RefreshGuildBattleViewData();
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// The chain stops as soon as the rank section is hidden or the event is not started;
        /// otherwise it clears and re-requests the rank list and self info, then schedules itself
        /// again in 10 seconds.
        /// </summary>
        private void RefreshGuildBattleViewData()
        {
            if (!rank.activeSelf || !GuildBattleMode.IsStart)
            {
                return;
            }

            vp_Timer.CancelAll("RefreshGuildBattleViewData");

            RefreshRankList();
            Singleton<GuildBattleControl>.Instance.RequestSelfInfo();

            vp_Timer.In(10, RefreshGuildBattleViewData);
        }

        /// <summary>
        /// When the event stops, the team state is reset, matching is hidden and the next-open text
        /// is shown; in both cases HandleAfterOpenView then re-requests the data.
        /// </summary>
        private void UpdateState()
        {
            if (GuildBattleMode.IsStart)
            {
                if (GuildBattleMode.Type == 1)
                {
                    none.SetActive(false);
                    teamListView.SetActive(status == VIEW_STATUS.No_Team);
                }
            }
            else
            {
                status = VIEW_STATUS.No_Team;
                Singleton<GuildBattleMode>.Instance.teamInfo = null;
                teamView.SetActive(false);
                ShowMatchView(false);
                none.SetActive(status == VIEW_STATUS.No_Team);
                SetNextOpentime();
                teamListView.SetActive(false);
                btn_match.SetActive(false);
            }

            HandleAfterOpenView();
        }

        /// <summary>
        /// Assigning the current value does nothing. Otherwise both views are hidden, and then only
        /// the view for the new state is shown; No_Team shows the team list only when IsMyVsOpen is
        /// true and the event is started.
        /// </summary>
        private VIEW_STATUS status
        {
            get
            {
                return _status;
            }
            set
            {
                if (_status == value)
                {
                    return;
                }

                _status = value;
                teamView.SetActive(false);
                teamListView.SetActive(false);
                switch (_status)
                {
                    case VIEW_STATUS.No_Team:
                        teamListView.SetActive(IsMyVsOpen && GuildBattleMode.IsStart);
                        btn_match.SetActive(false);
                        break;

                    case VIEW_STATUS.JoinTeam:
                        teamView.SetActive(true);
                        break;
                }
            }
        }

        private void OnOpenChat(GameObject go)
        {
            Singleton<ChatView>.Instance.OpenGuildChatView();
        }

        /// <summary>
        /// The status switches to JoinTeam even when teamInfo is null; only the team leader gets
        /// the match button.
        /// </summary>
        public void UpdateTeamInfo()
        {
            status = VIEW_STATUS.JoinTeam;
            if (Singleton<GuildBattleMode>.Instance.teamInfo == null)
            {
                return;
            }
            List<PTeamMember> members = Singleton<GuildBattleMode>.Instance.teamInfo.list;
            guildFteamView.Update(members);            
            btn_match.SetActive(guildFteamView.MeIsLeader);
        }

        private void OnTeamQuit()
        {
            status = VIEW_STATUS.No_Team;
        }
        #region 个人帮战-排行榜

        /// <summary>
        /// Reads the mode's selfInfo; the win bar is winCount / 10, so 4 wins give 0.4.
        /// </summary>
        void UpdateMyInfo()
        {
            GuildWarSelfInfoMsg_55_8 selfInfo = Singleton<GuildBattleMode>.Instance.selfInfo;
            lab_myGuildRank.text = selfInfo.guildPos.ToString();
            lab_matching.text = string.Format("{0}/{1}", selfInfo.joinCount, selfInfo.count); ;
            lab_myGuildScore.text = selfInfo.guildScore.ToString();

            winBar.value = selfInfo.winCount / 10f;
        }

        /// <summary>
        /// Lays out every entry up to RankIndex + 5, not just the new page. All items are hidden
        /// first and then reused by index. curTotal is not capped by the list size, so with 7
        /// entries the first call draws 5 and sets RankIndex to 5, and the next call draws 7 and
        /// sets RankIndex to 10.
        /// </summary>
        void UpdateRankList()
        {
            int index = Singleton<GuildBattleMode>.Instance.RankIndex;
            int curTotal = index + GuildBattleMode.RankPageNum;

            List<PGuildWarScoreRank> list = Singleton<GuildBattleMode>.Instance.rankList;
            int maxTotal = list.Count;

            int i = 0;

            int size = rankItemList.Count;
            while (--size > -1)
            {
                rankItemList[size].Hide();
            }

            for (i = 0; i < curTotal; i++)
            {
                int num = i + 1;
                // Names are one-based with two digits, so 1 becomes "01" and 12 stays "12"; the
                // top three reuse the grid children with those names.
                string itemName = num < 10 ? "0" + num : num.ToString();
                GameObject go = null;
                if (i < 3)
                {
                    go = rankGrid.FindChild(itemName);
                }

                if (maxTotal > i)
                {
                    GuildBattleRankItem item = null;
                    if (rankItemList.Count > i)
                    {
                        item = rankItemList[i];
                        item.Show();
                    }
                    else
                    {
                        if (go == null)
                        {
                            go = rankGrid.gameObject.AddChild(rankItemTemplate);
                        }
                        go.SetActive(true);
                        go.name = itemName;
                        item = new GuildBattleRankItem();
                        item.buildView(go);
                        rankItemList.Add(item);
                    }

                    item.SetInfo(list[i]);
                }
                else
                {
                    if (go != null)
                    {
                        go.SetActive(false);
                    }
                }
            }

            Singleton<GuildBattleMode>.Instance.RankIndex = curTotal;
            rankMoreLink.SetActive(Singleton<GuildBattleMode>.Instance.currRankPage < Singleton<GuildBattleMode>.Instance.RankMaxPage);
            // An empty rank list hides the "more" link whatever the page counts say.
            if (maxTotal == 0)
            {
                rankMoreLink.SetActive(false);
            }

            rankGrid.Reposition();
        }
#endregion

#region 个人帮战-队伍列表



        /// <summary>
        /// Unlike the rank list, the total is capped at the list size: TeamIndex 5 with 8 teams
        /// draws 8 items, sets TeamIndex to 8, and currTeamPage becomes 2.
        /// </summary>
        void UpdateTeamList()
        {
            int index = Singleton<GuildBattleMode>.Instance.TeamIndex;
            int curTotal = index + GuildBattleMode.TeamPageNum;

            List<PGuildWarTeamInfo> list = Singleton<GuildBattleMode>.Instance.teamInfoList;
            int maxTotal = list.Count;

            curTotal = Math.Min(maxTotal, curTotal);

            

            
            int i = teamItemList.Count;
            noneTeam.SetActive(curTotal == 0);
            while (--i > -1)
            {
                teamItemList[i].Hide();
            }

            for (i = 0; i < curTotal; i++)
            {
                GuildBattleTeamItem item;
                if (teamItemList.Count > i)
                {
                    item = teamItemList[i];
                    item.Show();
                }
                else
                {
                    GameObject go = teamGrid.gameObject.AddChild(teamItemTempleate);
                    // Team item names are zero-based, "00" to "09" and then plain digits.
                    go.name = i < 10 ? "0" + i : i.ToString();
                    item = new GuildBattleTeamItem();
                    item.buildView(go);
                    teamItemList.Add(item);
                }
                item.SetInfo(list[i]);
            }

            Singleton<GuildBattleMode>.Instance.TeamIndex = curTotal;
            teamMoreLink.SetActive(Singleton<GuildBattleMode>.Instance.currTeamPage < Singleton<GuildBattleMode>.Instance.TeamMaxPage);

            teamGrid.Reposition();
        }

#endregion

        /// <summary>
        /// Loops up to the larger of the data count and the item count, so extra items left from a
        /// longer earlier list are hidden. The first item reuses the template, and later ones are
        /// cloned from it and named by index.
        /// </summary>
        void UpdateVsList()
        {
            proTitle.text = string.Format(LanguageManager.GetWord("GuildBattlePanel_500"), Singleton<GuildBattleMode>.Instance.Round);


            IsMyVsOpen = GuildBattleMode.Type == 1;
            for (int i = 0; i < Singleton<GuildBattleMode>.Instance.vsList.Count || i < vsItemList.Count; i++)
            {
                if (i < Singleton<GuildBattleMode>.Instance.vsList.Count)
                {
                    if (i >= vsItemList.Count)
                    {
                        GameObject go = vsTempleate;
                        if (i > 0)
                        {
                            go = vsGrid.gameObject.AddChild(vsTempleate);
                            go.name = i.ToString();
                        }
                        GuildBattleVsItem item = new GuildBattleVsItem();
                        item.buildView(go);
                        vsItemList.Add(item);
                    }
                    // OR-ing keeps IsMyVsOpen true once any item reports true, on top of its
                    // type-1 starting value.
                    IsMyVsOpen |= vsItemList[i].SetInfo(Singleton<GuildBattleMode>.Instance.vsList[i]);
                    vsItemList[i].Show();
                }
                else
                {
                    vsItemList[i].Hide();
                }
            }

            // Shows the "none" notice or the team list, never both, and only while the player has
            // no team.
            none.SetActive((!IsMyVsOpen || !GuildBattleMode.IsStart) && status == VIEW_STATUS.No_Team);
            SetNextOpentime();
            teamListView.SetActive(IsMyVsOpen && GuildBattleMode.IsStart && status == VIEW_STATUS.No_Team);

            vsGrid.Reposition();

            SetNextOpentime();

        }

        private void OnGetMoreRankList(GameObject go)
        {
            Singleton<GuildBattleControl>.Instance.RequestRankList();
        }

        private void OnGetMoreTeamList(GameObject go)
        {
            Singleton<GuildBattleControl>.Instance.RequestTeamList();
        }

        private void OnCreateTeam(GameObject go)
        {
            // Team type 40009 is used for battle type 1 and 40010 for every other type.
            Singleton<TeamCopyMode>.Instance.CreateTeam((uint)(GuildBattleMode.Type == 1 ? 40009 : 40010));
        }

        private void OnRefreshTeamList(GameObject go)
        {
            float curTime = Time.time;
            // Uses Time.time; lastRefreshTime starts at 0, so clicks in the first 5 seconds of
            // game time are ignored.
            if (curTime - lastRefreshTime < RefreshTime)
            {
                return;
            }
            lastRefreshTime = curTime;
            RefreshTeamList();
        }

        /// <summary>
        /// Clearing the list and the index makes the next UPDATE_TEAM_LIST redraw from the first
        /// page.
        /// </summary>
        private void RefreshTeamList()
        {
            Singleton<GuildBattleMode>.Instance.teamInfoList.Clear();
            Singleton<GuildBattleMode>.Instance.TeamIndex = 0;
            Singleton<GuildBattleControl>.Instance.RequestTeamList();
        }

        private void RefreshRankList()
        {
            Singleton<GuildBattleMode>.Instance.rankList.Clear();
            Singleton<GuildBattleMode>.Instance.RankIndex = 0;
            Singleton<GuildBattleControl>.Instance.RequestRankList();
        }

        /// <summary>
        /// Stops the refresh chain and drops the item wrappers along with the view, so a fresh Init
        /// starts from empty lists.
        /// </summary>
        public override void Clear()
        {
            vp_Timer.CancelAll("RefreshGuildBattleViewData");
            teamItemList.Clear();
            rankItemList.Clear();
            vsItemList.Clear();
            Singleton<GuildBattleMode>.Instance.ResetViewData();
            base.Clear();
        }

        /// <summary>
        /// With no team the panel just closes; otherwise closing waits for the OK in the confirm
        /// dialog, which runs ConfirmQuit.
        /// </summary>
        private void QuitTeam()
        {
            if (Singleton<GuildBattleMode>.Instance.teamInfo == null)
            {
                CloseView();
                return;
            }

            ConfirmMgr.Instance.ShowCommonAlert(LanguageManager.GetWord("TeamCopyMatchView_200"), "OK_CANCEL", ConfirmQuit, LanguageManager.GetWord("ConfirmView.Ok"), null, LanguageManager.GetWord("ConfirmView.Cancel"));
        }

        private void ConfirmQuit()
        {
            Singleton<GuildBattleMode>.Instance.QuitTeam();
            CloseView();
        }

        float nextTime;

        /// <summary>
        /// While the matching overlay is visible, updates every 0.5 s and appends 0 to 3 dots based
        /// on whole seconds; at Time.time 6.3, 6 % 4 gives 2 dots.
        /// </summary>
        public override void Update()
        {
            if (matching != null && matching.activeInHierarchy && Time.time > nextTime)
            {
                nextTime = Time.time + 0.5f;
                string str = LanguageManager.GetWord("GuildBattlePanel_600");
                int sum = (int)Time.time % 4;
                for (int i = 0; i < sum; i++)
                {
                    str += ".";
                }

                matchTime.text = str;
            }
        }

        /// <summary>
        /// Ignored while the panel is closed; the cancel button is shown only to the team leader.
        /// </summary>
        public void ShowMatchView(bool value)
        {
            if (!IsOpened)
            {
                return;
            }
            matching.SetActive(value);
            btnCancel.SetActive(guildFteamView.MeIsLeader);
        }

        /// <summary>
        /// Closes the panel and opens UI guide 7 so the player can join a guild.
        /// </summary>
        public void AddGuildClick(GameObject go)
        {
            CloseView();
            UIGuideConst.openByUIGuideID(7);
        }
    }
}

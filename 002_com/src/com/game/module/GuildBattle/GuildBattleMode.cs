/*
 * Keeps the client-side state of the guild battle: the score rank list, the team list, the versus
 * list, foothold and score messages, the player's own info and the paging cursors, plus the static
 * event phase (Type, IsStart, Flag). Other code fills these fields and then calls DataUpdate with
 * one of the UPDATE_ codes. GuildBattlePanel redraws itself when it receives codes 1000–1005.
 * UpdateState starts a new phase: it drops the previous foothold and score messages, publishes the
 * phase, and once the event is ready or started it sets Flag and asks for the player's own info.
 */
using System.Collections.Generic;
using com.game.data;
using Proto;
using com.game.Public.Message;
using com.game.manager;
using com.game.module;
using PCustomDataType;
using com.u3d.bases.debug;
using System;
using com.game.vo;
using com.game.utils;

using ConfirmMgr = com.game.Public.Confirm.ConfirmMgr;
using ClickType = com.game.Public.Confirm.ClickCallback;
using com.game.module.test;
using Com.Game.Module.TeamCopy;
using Assets.Scripts.com.game.consts;
using Object = UnityEngine.Object;
using com.game.module.map;
using Com.Game.Module.Chat;
using com.game.module.Experience;

namespace com.game.module.GuildBattle
{
    public class GuildBattleMode : BaseMode<GuildBattleMode>
    {
        /// <summary>
        /// Codes passed to DataUpdate; GuildBattlePanel.DataUpdated only switches on 1000 to 1005.
        /// </summary>
        public const int UPDATE_RANK_LIST = 1000;
        public const int UPDATE_TEAM_LIST = 1001;
        public const int UPDATE_MY_INFO = 1002;
        public const int UPDATE_STATE = 1003;
        public const int UPDATE_JOIN_TEAM = 1004;
        public const int UPDATE_VS_LIST = 1005;


        public const int UPDATE_FOOT_INFO = 1006;
        public const int UPDATE_STRONGHOLD = 1007;
        public const int UPDATE_SCORE = 1008;
        public const int UPDATE_GUILDWARRANK = 1009;
        public const int UPDATE_FLAG = 1010;
        public const int UPDATE_MY_SCORE = 1011;

        public const int UPDATE_QUIT = 1012;
        public const int UPDATE_FOOTHOLD_INFO = 2012;

        public List<PGuildWarScoreRank> rankList = new List<PGuildWarScoreRank>();
        public List<PGuildWarTeamInfo> teamInfoList = new List<PGuildWarTeamInfo>();
		public List<PGuildWarVsInfo> vsList = new List<PGuildWarVsInfo>();

        /// <summary>
        /// Keyed by foothold type and rebuilt each time FootholdInfo is assigned.
        /// </summary>
        public Dictionary<byte, PGuildWarFoothold> Strongholds = new Dictionary<byte, PGuildWarFoothold>();

        public List<PGuildWarRank> guildWarRank = new List<PGuildWarRank>();

        /// <summary>
        /// Count of entries already laid out by the panel; each list update moves it forward by one
        /// page of 5.
        /// </summary>
        public int RankIndex = 0;
        public int TeamIndex = 0;
        public const int RankPageNum = 5;
        public const int TeamPageNum = 5;
        public int RankMaxPage = 0;
        public int TeamMaxPage = 0;

        private List<OpenTime> openTimes;
        public byte QuitTime = 0;

        /// <summary>
        /// Rounds up, so RankIndex 7 gives 7/5 = 1.4, which becomes page 2, and RankIndex 0 gives
        /// page 0; the panel compares this with RankMaxPage to decide whether to show "more".
        /// </summary>
        public int currRankPage
        {
            get
            {
                double res = RankIndex / (double)RankPageNum;
                return (int)Math.Ceiling(res);
            }
        }

        public int currTeamPage
        {
            get
            {
                double res = TeamIndex / (double)TeamPageNum;
                return (int)Math.Ceiling(res);
            }
        }

        public byte Round
        {
            get;
            set;
        }

        public const int TeamsNumberMax = 5;

        public bool NeedWaiting = false;

        public GuildWarFootholdRoleInfoMsg_55_23 footholdRoleInfo;
        public GuildWarSelfInfoMsg_55_8 selfInfo;
        public TeamDungeonTeamInfoMsg_49_5 teamInfo;

        private GuildWarFootholdMsg_55_14 footholdInfo;

        public GuildWarFootholdMsg_55_14 FootholdInfo
        {
            get { return footholdInfo; }
            // Clears the map and refills it from value.info, so a null value throws, and two
            // entries of the same type make Dictionary.Add throw.
            set
            {
                footholdInfo = value;
                Strongholds.Clear();
                foreach (var foothold in footholdInfo.info)
                {
                    Strongholds.Add(foothold.type, foothold);
                }
            }
        }

        public GuildWarFootholdUpdateMsg_55_16 updatefoot;
        public GuildWarGuildScoreUpdateMsg_55_17 updateScore;
        public GuildWarFootholdScoreMsg_55_20 FootholdScore { get; set; }

        public static byte Type { get; private set; }

        public static bool IsStart { get; private set; }

        public static bool Flag { get; set; }

        /// <summary>
        /// True only while the event is started and open-level check 75 passes; also drives the
        /// activity button and whether the panel shows the team list.
        /// </summary>
        public override bool ShowTips { get { return IsStart && OpenLevelLimitManager.CheckOpenState(75); } }

        /// <summary>
        /// Falls back to the current map when no map is given; a war map has type 6 with subtype 7
        /// or 8.
        /// </summary>
        public bool IsGuildWarMap(SysMapVo MapVo = null)
        {
            if (MapVo == null)
            {
                MapVo = AppMap.Instance.mapParser.MapVo;
            }
            if (MapVo == null)
            {
                return false;
            }
            return MapVo.type == 6 && (MapVo.subtype == 7 || MapVo.subtype == 8);
        }


        public void ResetViewData()
        {
            RankIndex = 0;
            TeamIndex = 0;
            rankList.Clear();
            teamInfoList.Clear();
        }

        public void ResetTeamList()
        {
            TeamIndex = 0;
            teamInfoList.Clear();
        }

        /// <summary>
        /// Writes the backing field directly, so the FootholdInfo setter (which would dereference
        /// null) is skipped and Strongholds keeps its old entries.
        /// </summary>
        public void UpdateState(byte type, bool isStart, bool isReady)
        {
            

            footholdInfo = null;
            FootholdScore = null;
            updatefoot = null;
            updateScore = null;

            Type = type;
            IsStart = isStart;

            DataUpdate(UPDATE_STATE);

            // Flag is only ever set to true here; GuildBattlePanel.OpenView opens the rank view
            // instead while it is false.
            if(isReady || isStart)
            {
                Flag = true;
                Singleton<GuildBattleControl>.Instance.RequestSelfInfo();
                DataUpdate(UPDATE_FLAG);
            }

            // Runs after IsStart is updated so the activity button reflects the new ShowTips
            // value.
            Singleton<ExperienceMode>.Instance.UpdateActBtn(75, ShowTips);
        }

        #region 队伍
        /// <summary>
        /// When the panel is closed, opening it through UI guide 75 makes its Init read teamInfo
        /// and show the team view.
        /// </summary>
        public void UpdateTeamInfo(TeamDungeonTeamInfoMsg_49_5 msg)
        {
            teamInfo = msg;

            if (Singleton<GuildBattlePanel>.Instance.IsOpened)
            {
                DataUpdate(UPDATE_JOIN_TEAM);
            }
            else
            {
                UIGuideConst.openByUIGuideID(75);
            }
        }
        #endregion

        public void QuitTeam()
        {
            teamInfo = null;
            Singleton<TeamCopyMode>.Instance.QuitTeam();
        }

        /// <summary>
        /// Round 1 to 3 selects the word key "GuildBattleMode_Open" plus the round, for example
        /// Round 2 gives "GuildBattleMode_Open2"; any other round gives an empty string.
        /// </summary>
        public string GetNextOpenDesc()
        {
            if (Singleton<GuildBattleMode>.Instance.Round >= 1 && Singleton<GuildBattleMode>.Instance.Round <= 3)
            {
                return LanguageManager.GetWord("GuildBattleMode_Open" + Singleton<GuildBattleMode>.Instance.Round);
            }

            return String.Empty;
        }
    }

    class OpenTime
    {
        public byte weekday;
        public byte hour;
        public byte minute;
        public OpenTime(byte w, byte h, byte m)
        {
            weekday = w;
            hour = h;
            minute = m;
        }
    }
}

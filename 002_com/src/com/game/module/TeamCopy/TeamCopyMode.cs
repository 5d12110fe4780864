/*
 * Keeps the client-side state for team dungeons and turns server replies into view refreshes.
 * Outgoing requests are built with Module_49 writers and sent on protocol 49. Incoming data
 * arrives through the Update* methods and the TeamInfo setter, which store it and raise DataUpdate
 * with one of the UPDATE_* codes that views switch on. Opening the team views is deferred while
 * the player is on a map whose type is not 1, and EnterSceneOk completes it later. Invite checks
 * combine a per-role 15-second cooldown with a 60-unit throttle on fetching the invitable friend
 * and guild lists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Com.Game.Module.Friend;
using Com.Game.Module.Guild;
using com.game;
using com.game.consts;
using com.game.Public.Message;
using com.game.utils;
using com.game.module.Experience;
using Com.Game.Module.Lottery;
using Com.Game.Module.Manager;
using Com.Game.Module.Role;
using com.game.module.SystemData;
using Com.Game.Module.TeamCopy;
using Proto;
using com.net;
using PCustomDataType;
using com.game.manager;
using com.game.module.test;
using com.game.vo;
using UnityEngine;

namespace Com.Game.Module.TeamCopy
{
    /// <summary>
    /// 组队本数据中心
    /// 
    /// 1、初始化数据
    /// 2、发协议
    /// 3、收协议
    /// 4、查询表
    /// 5、驱动View更新
    /// 
    /// 注：View层状态不要设计在Mode中
    /// </summary>
    public class TeamCopyMode : BaseMode<TeamCopyMode>
    {
        /// <summary>
        /// Codes passed to DataUpdate; listeners such as TeamCopySelectView compare the code
        /// against these values to decide what to redraw.
        /// </summary>
        public const int UPDATE_TEAMCOPY_INFO = 1;
        public const int UPDATE_MATCH_SINGLE = 2;
        public const int UPDATE_MATCH_CANCEL = 3;
        public const int UPDATE_TEAM_INFO = 4;
        public const int UPDATE_MEMBER_DAMAGE = 5;
        public const int UPDATE_QUIT_TEAM = 6;
        public const int UPDATE_MATCH_MULTI = 7;
        public const int UPDATE_CAN_INVITE = 8;
        public const int UPDATE_STATE = 9;
        public const int UPDATE_ZAN = 10;
        public const int UPDATE_RECEIVEZAN = 11;
        #region const
        public const byte MATCH_TYPE_SINGLE = 1;//匹配类型_单人
        public const byte MATCH_TYPE_MULTI = 2;//匹配类型_多人
        public const byte CHANNEL_WORLD = 1;//邀请渠道_世界
        public const byte CHANNEL_FRIEND = 2;//邀请渠道_好友
        public const byte CHANNEL_GUILD = 3;//邀请渠道_工会
        #endregion
        #region 缓存数据
        /// <summary>
        /// 每天还能进入次数
        /// </summary>
        public byte maxTime = 6;
        /// <summary>
        /// 剩余次数
        /// </summary>
        public byte remainTime = 6;
        /// <summary>
        /// 组队副本信息
        /// </summary>
        public List<PTeamDungeon> dungeonList { get; set; }
        /// <summary>
        /// 当前队伍信息
        /// </summary>
        private TeamDungeonTeamInfoMsg_49_5 _teamInfo = new TeamDungeonTeamInfoMsg_49_5();

        /// <summary>
        /// Only the value 1 is treated as the double state, both by ShowTips and by IsDoubleTime;
        /// any other byte counts as single.
        /// </summary>
        private byte _state;//活动状态 1为双倍 0为非双倍

        public uint zanNum = 0;

        /// <summary>
        /// 邀请按钮的冷却时间
        /// </summary>
        private Dictionary<ulong, float> inviteCds = new Dictionary<ulong, float>();

        /// <summary>
        /// Recomputed from scratch on every TeamInfo assignment, so it reflects only the latest
        /// team message.
        /// </summary>
        public bool IsLeader = false;
        public bool bShowTeamNext = false;//是否自动打开匹配界面和死亡界面，切场景后信息已清空
        /// <summary>
        /// Holds a ServerTime timestamp before which RequestCanInvite sends nothing; it starts at
        /// 0, so the first request is never blocked.
        /// </summary>
        private float inviteCd;//请求可好友和公会邀请列表的间隔
        #region 缓存表
        /// <summary>
        /// 好友列表(可一键邀请的在线好友)
        /// </summary>
        public List<ulong> friendList = new List<ulong>();
        /// <summary>
        /// 工会成员列表(可一键邀请的在线工会成员)
        /// </summary>
        public List<ulong> guildMemberList = new List<ulong>();
        /// <summary>
        /// 队伍成员伤害输出
        /// </summary>
        public List<PMemberDamage> damageList = new List<PMemberDamage>();
        //组队副本评级
        public List<PMemberGrade> teamCopyRateList = new List<PMemberGrade>();
        #endregion

        public override bool ShowTips
        {
            // The tip shows only when all three hold: the double state, open-state check 62
            // passing and at least one entry left. For example, a state of 1 with remainTime 0
            // gives false.
            get { return _state == 1 && OpenLevelLimitManager.CheckOpenState(62, false) && remainTime > 0; }
        }

        #endregion

        public bool IsDoubleTime
        {
            get { return _state == 1; }
        }

        /// <summary>
        /// 队伍信息
        /// 通知后更改状态
        /// </summary>
        public TeamDungeonTeamInfoMsg_49_5 TeamInfo
        {
            get
            {
                return _teamInfo;
            }
            set
            {
                // Must run before _teamInfo is replaced, because it compares the old member list
                // with the incoming one.
                ShowQuitTipMatching(value);
                _teamInfo = value;

                IsLeader = false;
                // The local player is leader when their own id sits at pos 1. If they are absent
                // or at another position, IsLeader stays false.
                for (int i = 0; i < _teamInfo.list.Count; i++)
                {
                    if (_teamInfo.list[i].id == MeVo.instance.Id && _teamInfo.list[i].pos == 1)
                    {
                        IsLeader = true;
                    }
                }
                // The listeners are notified before any view is opened, so views that are already
                // open see the new team first.
                DataUpdate(UPDATE_TEAM_INFO);
                CheckShowTeamView();
            }
        }

        /// <summary>
        /// 队伍状态切换时，其他玩家退队提示
        /// </summary>
        /// <param name="teamInfo"></param>
        void ShowQuitTipMatching(TeamDungeonTeamInfoMsg_49_5 teamInfo)
        {
            // Tips are shown only when the new message carries the same teamId as the stored one.
            // After QuitTeamOk has zeroed teamId, a message for a new team produces no tips.
            if (_teamInfo == null || _teamInfo.teamId != teamInfo.teamId)//队伍ID相同才提示
            {
                return;
            }
            // Each old member whose id is missing from the new list gets one message, built from
            // their name and a localized suffix.
            for (int i = 0; i < _teamInfo.list.Count; i++)
            {
                bool isMember = false;
                for (int j = 0; j < teamInfo.list.Count; j++)
                {
                    if (teamInfo.list[j].id == _teamInfo.list[i].id)
                    {
                        isMember = true;
                        break;
                    }
                }
                if (!isMember)
                {
                    MessageManager.Show(_teamInfo.list[i].name + LanguageManager.GetWord("TeamCopyMode_100"), MessageManager.ShowType.NORMAL);
                }
            }
        }

        void CheckShowTeamView()
        {
            // On a map whose type is not 1, the views are not opened now. The flag is raised so
            // that EnterSceneOk opens them after the next scene load.
            if (AppMap.Instance.mapParser.MapVo.type != 1)
            {
                bShowTeamNext = true;
                return;
            }
            ShowTeamView();
        }

        /// <summary>
        /// Called after a scene finishes loading, it opens the pending team views once the player
        /// is on a type 1 map.
        /// </summary>
        public void EnterSceneOk()
        {
            if (AppMap.Instance.mapParser.MapVo.type == 1)
            {
                if (bShowTeamNext)
                {
                    ShowTeamView();
                }
            }
        }

        void ShowTeamView()
        {
            // The pending flag is cleared first so that the views are opened at most once per
            // request. Each view is opened only if it is not already open.
            bShowTeamNext = false;
            if (!Singleton<TeamCopyView>.Instance.IsOpened)
            {
                Singleton<TeamCopyView>.Instance.OpenView();
            }

            if (!Singleton<TeamCopyMatchView>.Instance.IsOpened)
            {
                Singleton<TeamCopyMatchView>.Instance.OpenView();
            }
        }

        /// <summary>
        /// 更新组队本信息
        /// </summary>
        /// <param name="list"></param>
        /// <param name="max"></param>
        /// <param name="use"></param>
        public void UpdateTeamCopyInfo(List<PTeamDungeon> list, byte max, byte use)
        {
            // The incoming list is stored and sorted in place by ascending id, so the caller's
            // list object is reordered.
            dungeonList = list;
            dungeonList.Sort(SortTeamCopyInfo);
            maxTime = max;
            // The remaining count is the maximum minus the used count, for example max 6 and use 2
            // give 4.
            remainTime = (byte)(max - use);
            DataUpdate(UPDATE_TEAMCOPY_INFO);
        }

        /// <summary>
        /// 更新单倍或双倍数据状态
        /// </summary>
        public void UpdateActivityState(byte state)
        {
            _state = state;
            DataUpdate(UPDATE_STATE);
            //调用统一入口图标接口进行刷新
            Singleton<ExperienceMode>.Instance.DataUpdateWithParam(1, new ExperienceActBtnUpdateEvent(62, ShowTips));
        }

        /// <summary>
        /// Ascending comparison on dungeon id for List.Sort. The overload taking PMemberDamage is a
        /// separate, descending ordering.
        /// </summary>
        public int SortTeamCopyInfo(PTeamDungeon x, PTeamDungeon y)
        {
            if (x.id < y.id)
            {
                return -1;
            }
            else if (x.id > y.id)
            {
                return 1;
            }
            return 0;
        }

        #region 邀请
        /// <summary>
        /// 检测能否邀请
        /// </summary>
        /// <param name="roleId"></param>
        /// <returns></returns>
        public bool CheckCanInvite(ulong roleId = 0)
        {
            // A roleId of 0 stands for a world invite and skips the membership check. Any other id
            // that is already in the team is rejected with an error message.
            if (roleId > 0)//0为世界邀请，无检测队伍成员id
            {
                for (int i = 0; i < TeamInfo.list.Count; i++)
                {
                    if (roleId == TeamInfo.list[i].id)
                    {
                        MessageManager.ShowError(LanguageManager.GetWord("TeamCopyMode_200"));
                        return false;
                    }
                }
            }
            return CheckInviteCd(roleId);
        }

        /// <summary>
        /// 检测邀请对象cd
        /// 每人15s可继续邀请
        /// </summary>
        /// <param name="roleId"></param>
        public bool CheckInviteCd(ulong roleId)
        {
            // Negative infinity makes dt infinite for a role that has never been invited, so the
            // first invite always passes.
            float time = float.NegativeInfinity;
            if (inviteCds.ContainsKey(roleId))
            {
                time = inviteCds[roleId];
            }
            float now = UnityEngine.Time.time;
            float dt = now - time;
            // Example: last invite at 100 s and now 108 s gives dt 8, so the invite is refused
            // with (int)(15-8) = 7 shown. At 116 s it passes and the stamp is reset to 116. World
            // invites all share key 0 and so share one cooldown.
            if (dt > 15)
            {
                if (inviteCds.ContainsKey(roleId))//记录已邀请加入队伍cd
                {
                    inviteCds[roleId] = UnityEngine.Time.time;
                }
                else
                {
                    inviteCds.Add(roleId, UnityEngine.Time.time);
                }
                return true;
            }
            else
            {
                MessageManager.ShowError(((int)(15 - dt)).ToString() + LanguageManager.GetWord("TeamCopyMode_300"));
                return false;
            }
        }
        #endregion


        /// <summary>
        /// 更新一键邀请列表
        /// </summary>
        /// <param name="list1"></param>
        /// <param name="list2"></param>
        public void UpdateCanInviteList(List<ulong> list1, List<ulong> list2)
        {
            // Both lists are replaced by reference. GetCanInviteFriends and
            // GetCanInviteGuildMembers filter the full friend and guild lists against these ids.
            friendList = list1;
            guildMemberList = list2;
            DataUpdate(UPDATE_CAN_INVITE);
        }

        /// <summary>
        /// 匹配同意
        /// </summary>
        /// <param name="matchType">原匹配类型</param>
        public void UpdateMatchOK(byte matchType)
        {
            // Any match type other than MATCH_TYPE_SINGLE is reported as the multi-player update.
            if (matchType == MATCH_TYPE_SINGLE)
            {
                DataUpdate(UPDATE_MATCH_SINGLE);
            }
            else
            {
                DataUpdate(UPDATE_MATCH_MULTI);
            }
        }

        /// <summary>
        /// 队伍取消匹配
        /// </summary>
        public void UpdateMatchCancel()
        {
            DataUpdate(UPDATE_MATCH_CANCEL);
        }

        /// <summary>
        /// 更新队员伤害输出
        /// </summary>
        /// <param name="list"></param>
        public void UpdateMemberDamage(List<PMemberDamage> list)
        {
            damageList = list;
            // Here C# picks the PMemberDamage overload, so the damage list ends up sorted by
            // damage, highest first.
            damageList.Sort(SortTeamCopyInfo);
            DataUpdate(UPDATE_MEMBER_DAMAGE);
        }

        public int SortTeamCopyInfo(PMemberDamage x, PMemberDamage y)
        {
            if (x.damage > y.damage)
            {
                return -1;
            }
            else if (x.damage < y.damage)
            {
                return 1;
            }
            return 0;
        }

        public void QuitTeamOk()
        {
            // Zeroing teamId rather than clearing the team stops ShowQuitTipMatching from issuing
            // quit tips when the next team message arrives. It also keeps the object non-null for
            // readers of TeamInfo.
            if (TeamInfo != null)
            {
                TeamInfo.teamId = 0;
            }
            bShowTeamNext = false;
            // Clearing the flag drops any team-view opening that was still pending from a scene
            // change.
            DataUpdate(UPDATE_QUIT_TEAM);
        }

        /// <summary>
        /// 等级是否足够
        /// </summary>
        /// <returns></returns>
        public bool lvEnough(uint mapId, out string tip)
        {
            // The required level comes from the map table. An empty tip together with true means
            // the player can enter.
            int needLv = BaseDataMgr.instance.GetMapVo(mapId).lvl;
            if (MeVo.instance.Level >= needLv)
            {
                tip = string.Empty;
                return true;
            }
            // The word order is swapped for Thai: the level number follows the localized text
            // there but precedes it elsewhere. Both forms start with an NGUI colour tag.
            if (GameConst.IsThai())
            {
                tip = "[db0d0d]" + LanguageManager.GetWord("TeamCopyMode_500") + needLv;
            }
            else
            {
                tip = "[db0d0d]" + needLv + LanguageManager.GetWord("TeamCopyMode_500");
            }
            return false;
        }

        /// <summary>
        /// 前置副本是否全部通关
        /// </summary>
        /// <returns></returns>
        public bool preMapFinished(uint mapId, out string tip)
        {
            bool finish = true;
            string preIds = BaseDataMgr.instance.GetMapVo(mapId).pre_mapid;
            // pre_mapid is a comma-separated list of prerequisite map ids. Empty entries are
            // skipped, and uint.Parse throws on any entry that is not numeric.
            string[] ids = StringUtils.GetValueListFromString(preIds, ',');
            tip = string.Empty;
            if (ids.Length > 0)
            {
                for (uint i = 0; i < ids.Length; i++)
                {
                    if ((string.IsNullOrEmpty(ids[i]))) continue;

                    uint preMapId = uint.Parse(ids[i]);
                    // A prerequisite counts as unfinished when it has no stars or is absent from
                    // dungeonList (GetStarNum returns -1). The loop does not stop early, so the
                    // tip names the last unfinished map in list order.
                    if (GetStarNum(preMapId) <= 0)
                    {
                        tip = LanguageManager.GetWord("TeamCopyMode_800") + "[db0d0d]" + BaseDataMgr.instance.GetMapVo(preMapId).name + LanguageManager.GetWord("TeamCopyMode_900");
                        finish = false;
                    }
                }

            }

            return finish;
        }

        /// <summary>
        /// 组队副本获得星数星数
        /// </summary>
        /// <returns></returns>
        public int GetStarNum(uint mapId)
        {
            // Requires dungeonList to have been filled by UpdateTeamCopyInfo. Returns -1 when the
            // map id is not in the list.
            int star = -1;
            for (int i = 0; i < dungeonList.Count; i++)
            {
                if (mapId == dungeonList[i].id)
                {
                    return dungeonList[i].star;
                }
            }
            return star;
        }

        /// <summary>
        /// 可邀请好友
        /// </summary>
        /// <returns></returns>
        public List<PRelationInfo> GetCanInviteFriends()
        {
            // The result follows the order of FriendMode's friends list and keeps only friends
            // whose roleId the server sent as invitable. A null friend list gives an empty result.
            List<PRelationInfo> list = FriendMode.Instance.friendsList;
            List<PRelationInfo> canList = new List<PRelationInfo>();
            if (list == null)
            {
                return canList;
            }
            for (int i = 0; i < list.Count; i++)
            {
                if (friendList.Contains(list[i].roleId))
                {
                    canList.Add(list[i]);
                }
            }
            return canList;
        }

        /// <summary>
        /// 可邀请的工会成员
        /// </summary>
        /// <returns></returns>
        public List<PGuildMember> GetCanInviteGuildMembers()
        {
            // The local variable hides the field of the same name, so the filter below must use
            // this.guildMemberList to reach the server-supplied ids.
            GuildMode.Instance.CheckMemberInfos();
            List<PGuildMember> guildMemberList = GuildMode.Instance.GetGuildMembersList(MeVo.instance.guildId);
            List<PGuildMember> canList = new List<PGuildMember>();
            if (guildMemberList == null)
            {
                return canList;
            }
            for (int i = 0; i < guildMemberList.Count; i++)
            {
                if (this.guildMemberList.Contains(guildMemberList[i].id))
                {
                    canList.Add(guildMemberList[i]);
                }
            }
            return canList;
        }

        public bool IsTeamCopyMap()
        {
            // True only on a map with type 5 and subtype 2.
            return AppMap.Instance.mapParser.MapVo.type == 5
            && AppMap.Instance.mapParser.MapVo.subtype == 2;
        }
        #region 
        /// <summary>
        /// 获取组队副本信息
        /// </summary>
        public void GetTeamCopyInfo()
        {
            // No request is sent until open-state check 62 passes, the same check that ShowTips
            // uses.
            if (!OpenLevelLimitManager.CheckOpenState(62, false))
            {
                return;
            }
            MemoryStream ms = new MemoryStream();
            Module_49.write_49_1(ms);
            AppNet.gameNet.send(ms, 49, 1);
        }
        /// <summary>
        /// 队内匹配
        /// </summary>
        public void Match(byte type, uint mapId)
        {
            MemoryStream ms = new MemoryStream();
            Module_49.write_49_2(ms, type, mapId);
            AppNet.gameNet.send(ms, 49, 2);
        }

        /// <summary>
        /// 取消匹配
        /// </summary>
        public void CancelMatch()
        {
            MemoryStream ms = new MemoryStream();
            Module_49.write_49_3(ms);
            AppNet.gameNet.send(ms, 49, 3);
        }

        /// <summary>
        /// 创建队伍
        /// </summary>
        public void CreateTeam(uint mapId)
        {
            MemoryStream ms = new MemoryStream();
            Module_49.write_49_4(ms, mapId);
            AppNet.gameNet.send(ms, 49, 4);
        }

        /// <summary>
        /// 退出队伍
        /// </summary>
        public void QuitTeam()
        {
            MemoryStream ms = new MemoryStream();
            Module_49.write_49_6(ms);
            AppNet.gameNet.send(ms, 49, 6);
        }

        /// <summary>
        /// 邀请队友
        /// </summary>
        /// <param name="channel">邀请渠道</param>
        /// <param name="roleId">被邀请玩家Id(世界邀请00000)</param>
        public void TeamInvite(byte channel, ulong roleId = 0)
        {
            if (channel == CHANNEL_WORLD)//世界邀请
            {
                MessageManager.Show(LanguageManager.GetWord("TeamCopyMode_1000"), MessageManager.ShowType.NORMAL);
            }
            else//好友世界
            {
                MessageManager.Show(LanguageManager.GetWord("TeamCopyMode_1100"), MessageManager.ShowType.NORMAL);
            }
            MemoryStream ms = new MemoryStream();
            Module_49.write_49_8(ms, channel, roleId);
            AppNet.gameNet.send(ms, 49, 8);
        }

        /// <summary>
        /// 同意邀请
        /// </summary>
        /// <param name="teamId"></param>
        /// <param name="mapId"></param>
        public void AgreeInvite(uint teamId, uint mapId)
        {
            MemoryStream ms = new MemoryStream();
            Module_49.write_49_9(ms, teamId, mapId);
            AppNet.gameNet.send(ms, 49, 9);
        }

        /// <summary>
        /// 踢人
        /// </summary>
        public void KickOther(ulong roleId)
        {
            MemoryStream ms = new MemoryStream();
            Module_49.write_49_10(ms, roleId);
            // The sub-protocol argument is the constant UPDATE_ZAN, whose value is 10.
            AppNet.gameNet.send(ms, 49, UPDATE_ZAN);
        }

        public void FirstKillerInfo(uint mapId)
        {
            MemoryStream ms = new MemoryStream();
            Module_49.write_49_11(ms, mapId);
            // The sub-protocol argument is UPDATE_RECEIVEZAN, whose value is 11.
            AppNet.gameNet.send(ms, 49, UPDATE_RECEIVEZAN);
        }

        /// <summary>
        /// 请求可邀请的好友和工会成员
        /// </summary>
        /// <param name="mapId"></param>
        public void RequestCanInvite(uint mapId)
        {
            // Throttles the list request. With a timestamp of 1000, the next request is allowed
            // only once the timestamp reaches 1060, and calls before that return without sending.
            if (ServerTime.Instance.Timestamp < inviteCd)
            {
                return;
            }
            inviteCd = ServerTime.Instance.Timestamp + 60;
            MemoryStream ms = new MemoryStream();
            Module_49.write_49_12(ms, mapId);
            AppNet.gameNet.send(ms, 49, 12);
        }

        /// <summary>
        /// 同意好友或工会邀请
        /// </summary>
        /// <param name="teamId"></param>
        /// <param name="mapId"></param>
        public void AgreeTeamInvite(uint teamId, uint mapId)
        {
            MemoryStream ms = new MemoryStream();
            Module_49.write_49_9(ms, teamId, mapId);
            AppNet.gameNet.send(ms, 49, 9);
        }

        /// <summary>
        /// 请求玩家伤害列表
        /// </summary>
        /// <param name="playerId"></param>
        public void Request49_15(ulong playerId)
        {
            MemoryStream ms = new MemoryStream();
            Module_49.write_49_15(ms, playerId);
            AppNet.gameNet.send(ms, 49, 15);
        }

        /// <summary>
        /// 请求副本评级
        /// </summary>
        public void Request49_16()
        {
            MemoryStream ms = new MemoryStream();
            Module_49.write_49_16(ms);
            AppNet.gameNet.send(ms, 49, 16);
        }
        #endregion
    }
}

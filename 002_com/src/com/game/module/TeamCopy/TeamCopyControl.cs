/*
 * Routes the server's team dungeon (49-x) messages to client state and UI. NetListener maps the
 * command keys 12545 to 12561 to the handlers for 49-1 through 49-17, in order. Each handler reads
 * its message from the payload's memory stream, then updates TeamCopyMode, GuildBattleMode,
 * ChatMode or a view. Replies to player requests close WaitingView, and a nonzero code is shown
 * through ErrorCodeManager. Team info and invites are split by map config between guild war maps
 * and ordinary team dungeons. The grade list that 49-14 stores sorted is later searched by the
 * praise reply 49-15.
 */
using System;
using com.game.Public.Message;

using com.game;
using com.game.manager;
using Proto;
using com.net.interfaces;
using com.net;
using com.game.module;
using com.game.module.GuildBattle;
using com.game.module.map;
using Com.Game.Module.Chat;
using Com.Game.Module.Role;
using Com.Game.Module.Waiting;

using Com.Game.Module.Manager;
using com.game.data;
using com.game.consts;
using com.game.vo;
using com.game.Public.Confirm;
using com.game.utils;

using com.game.module.test;
using com.game.module.battle;

using com.game.module.effect;
using com.game.module.test;
using com.game.module.effect;
using com.game.module.GuildBattle;


namespace Com.Game.Module.TeamCopy
{
    /// <summary>
    /// The handlers are private, so they are reached only through the registrations in NetListener.
    /// </summary>
    public class TeamCopyControl : BaseControl<TeamCopyControl>
    {
        public TeamCopyControl()
        {
        }

        /// <summary>
        /// Each string key is bound to one handler. The comment next to each line gives the
        /// message's meaning.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD("12545", Fun_49_1);              // 组队副本信息
            AppNet.main.addCMD("12546", Fun_49_2);              // 匹配人数通知
            AppNet.main.addCMD("12547", Fun_49_3);       // 取消匹配队伍
            AppNet.main.addCMD("12548", Fun_49_4);        // 创建队伍
            AppNet.main.addCMD("12549", CMD_49_5);          // 队伍信息通知
            AppNet.main.addCMD("12550", CMD_49_6);          // 离开队伍
            AppNet.main.addCMD("12551", CMD_49_7);      // 队伍伤害统计
            AppNet.main.addCMD("12552", CMD_49_8);             // 邀请玩家
            AppNet.main.addCMD("12553", CMD_49_9);       // 申请组队
            AppNet.main.addCMD("12554", CMD_49_10);          // 踢出队伍
            AppNet.main.addCMD("12555", CMD_49_11);      // 首杀队查看
            AppNet.main.addCMD("12556", CMD_49_12); // 队伍可邀请玩家
            AppNet.main.addCMD("12557", CMD_49_13);    // 活动开始时间,开启时间戳为0表示未开始
            AppNet.main.addCMD("12558", CMD_49_14);             // 队伍评价信息
            AppNet.main.addCMD("12559", CMD_49_15);     // 点赞
            AppNet.main.addCMD("12560", CMD_49_16);        // 点赞次数信息
            AppNet.main.addCMD("12561", CMD_49_17);   // 接收点赞信息
        }

        /// <summary>
        /// 49-1 组队副本信息
        /// </summary>
        /// <param name="data"></param>
        private void Fun_49_1(INetData data)
        {
            TeamDungeonInfoMsg_49_1 msg = new TeamDungeonInfoMsg_49_1();
            msg.read(data.GetMemoryStream());

            // Passes the dungeon list together with the overall max and used run counts in one
            // call.
            TeamCopyMode.Instance.UpdateTeamCopyInfo(msg.dungeonList, msg.maxTimes, msg.sumUseTimes);
        }

        /// <summary>
        /// 49-2 匹配人数通知
        /// </summary>
        /// <param name="data"></param>
        private void Fun_49_2(INetData data)
        {
            TeamDungeonMatchMsg_49_2 msg = new TeamDungeonMatchMsg_49_2();
            msg.read(data.GetMemoryStream());

            // Closes the waiting view before the code is checked, so it clears on both success and
            // failure.
            WaitingView.Instance.CloseView();
            if (msg.code !=0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {

                // Only a zero code reaches the mode, with the match type from the message.
                TeamCopyMode.Instance.UpdateMatchOK(msg.type);
            }
        }

        /// <summary>
        /// 49-3 取消匹配队伍
        /// </summary>
        /// <param name="data"></param>
        private void Fun_49_3(INetData data)
        {
            TeamDungeonCancelMatchMsg_49_3 msg = new TeamDungeonCancelMatchMsg_49_3();
            msg.read(data.GetMemoryStream());

            TeamCopyMode.Instance.UpdateMatchCancel();
        }

        /// <summary>
        ///  49-4 创建队伍
        /// </summary>
        /// <param name="data"></param>
        private void Fun_49_4(INetData data)
        {
            TeamDungeonCreateTeamMsg_49_4 msg = new TeamDungeonCreateTeamMsg_49_4();
            msg.read(data.GetMemoryStream());

            WaitingView.Instance.CloseView();
            // Only errors are acted on. On success no state changes here, because team contents
            // are stored only by the 49-5 handler.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
            else
            {

            }
        }

        /// <summary>
        ///  49-5 队伍信息
        /// </summary>
        /// <param name="data"></param>
        private void CMD_49_5(INetData data)
        {
            TeamDungeonTeamInfoMsg_49_5 msg = new TeamDungeonTeamInfoMsg_49_5();
            msg.read(data.GetMemoryStream());

            // The map config decides the owner. Guild war maps update GuildBattleMode, and every
            // other map replaces TeamCopyMode.TeamInfo outright.
            if (GuildBattleMode.Instance.IsGuildWarMap(BaseDataMgr.instance.GetMapVo(msg.mapId)))
            {
                GuildBattleMode.Instance.UpdateTeamInfo(msg);
            }
            else
            {
                TeamCopyMode.Instance.TeamInfo = msg;
            }
        }


        /// <summary>
        /// 49-6 离开队伍
        /// </summary>
        /// <param name="data"></param>
        private void CMD_49_6(INetData data)
        {
            TeamDungeonQuitTeamMsg_49_6 msg = new TeamDungeonQuitTeamMsg_49_6();
            msg.read(data.GetMemoryStream());

            // QuitTeamOk runs for every reason. Reasons 1 and 2 also show their own notice, and
            // any other value is silent.
            TeamCopyMode.Instance.QuitTeamOk();
            if(msg.reason == 1)
            {
                MessageManager.Show(LanguageManager.GetWord("TeamCopyControl_100"), MessageManager.ShowType.NORMAL);
            }
            else if(msg.reason == 2)
            {
                MessageManager.Show(LanguageManager.GetWord("TeamCopyControl_200"), MessageManager.ShowType.NORMAL);
            }

        }

        /// <summary>
        /// 49-7 队伍统计
        /// </summary>
        /// <param name="data"></param>
        private void CMD_49_7(INetData data)
        {
            TeamDungeonMemberDamageMsg_49_7 msg = new TeamDungeonMemberDamageMsg_49_7();
            msg.read(data.GetMemoryStream());

            TeamCopyMode.Instance.UpdateMemberDamage(msg.list);
        }

        /// <summary>
        /// 49-8 邀请玩家
        /// </summary>
        /// <param name="data"></param>
        private void CMD_49_8(INetData data)
        {
            string str = string.Empty;

            TeamDungeonInviteMsg_49_8 msg = new TeamDungeonInviteMsg_49_8();
            msg.read(data.GetMemoryStream());
            WaitingView.Instance.CloseView();

            // The map's name is used in the chat text on every path that does not return early.
            SysMapVo mapVo = BaseDataMgr.instance.GetDataById<SysMapVo>(msg.mapId);

            if (GuildBattleMode.Instance.IsGuildWarMap(BaseDataMgr.instance.GetMapVo(msg.mapId)))
            {
                // The guild war notice appears only when the invite is from someone else, the
                // guild self info exists, there is no team yet and the battle view is closed. When
                // GuildBattleMode.Type is 1, it also needs joinCount below count. The chat line is
                // added in every case.
                if (msg.leaderId != MeVo.instance.Id && GuildBattleMode.Instance.selfInfo != null && GuildBattleMode.Instance.teamInfo == null)
                {
                    if (BattleView.Instance.IsOpened == false)
                    {
                        if (GuildBattleMode.Type == 1)
                        {
                            if (GuildBattleMode.Instance.selfInfo.joinCount < GuildBattleMode.Instance.selfInfo.count)
                            {
                                MessageManager.Show(LanguageManager.GetWord("TeamCopyControl_300"), MessageManager.ShowType.NORMAL);
                            }
                        }
                        else
                        {
                            MessageManager.Show(LanguageManager.GetWord("TeamCopyControl_300"), MessageManager.ShowType.NORMAL);
                        }
                    }

                }
                str = LanguageManager.GetWord("TeamCopyControl_600");
                // The format arguments are passed in the order teamId, mapId, map name, myFight.
                // The template from the language table decides which of them appear.
                str = string.Format(str, msg.teamId, msg.mapId, mapVo.name, msg.myFight);
            }
            else
            {
                // A leader's own invite is dropped unless it came on channel 1, so it does not
                // echo back to the sender on other channels.
                if (msg.leaderId == MeVo.instance.Id && msg.channel != 1)
                {
                    return;
                }
            
                // Channels 2 and 3 also pop a notice and use the _400 template. Every other
                // channel uses _500 with no notice.
                if (msg.channel == 2 || msg.channel == 3)
                {
                    MessageManager.Show(LanguageManager.GetWord("TeamCopyControl_300"), MessageManager.ShowType.NORMAL);

                    str = string.Format(LanguageManager.GetWord("TeamCopyControl_400"), msg.teamId, msg.mapId, mapVo.name, msg.myFight);
                }
                else
                {
                    str = string.Format(LanguageManager.GetWord("TeamCopyControl_500"), msg.teamId, msg.mapId, mapVo.name, msg.myFight);
                }
                
            }
            
            // Reached by every path except the early return, so every accepted invite becomes a
            // chat entry carrying the leader's profile fields.
            ChatMode.Instance.AddTeamMsg(msg.leaderId, msg.leaderName, msg.sex, msg.job, msg.lvl, msg.vip, str, msg.channel);
        }

        /// <summary>
        /// 49-9 申请组队
        /// </summary>
        /// <param name="data"></param>
        private void CMD_49_9(INetData data)
        {
            TeamDungeonApplyInviteMsg_49_9 msg = new TeamDungeonApplyInviteMsg_49_9();
            msg.read(data.GetMemoryStream());

            // A successful 49-9 reply has no client effect here.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        ///     // 49-10 踢出其他玩家
        /// </summary>
        /// <param name="data"></param>
        private void CMD_49_10(INetData data)
        {
            // The message is read but not used.
            TeamDungeonKickOtherMsg_49_10 msg = new TeamDungeonKickOtherMsg_49_10();
            msg.read(data.GetMemoryStream());
        }

        /// <summary>
        /// 49-11 首杀队信息
        /// </summary>
        /// <param name="data"></param>
        private void CMD_49_11(INetData data)
        {
            TeamDungeonFirstKillerMsg_49_11 msg = new TeamDungeonFirstKillerMsg_49_11();
            msg.read(data.GetMemoryStream());

            // The view sorts the killer list itself before it opens.
            TeamCopyFirstKillView.Instance.OpenView(msg);
        }

        /// <summary>
        /// 49-12 队伍可邀请玩家
        /// </summary>
        /// <param name="data"></param>
        private void CMD_49_12(INetData data)
        {
            TeamDungeonCanInvitePeopleMsg_49_12 msg = new TeamDungeonCanInvitePeopleMsg_49_12();
            msg.read(data.GetMemoryStream());

            TeamCopyMode.Instance.UpdateCanInviteList(msg.relationList, msg.guildMemberList);
        }

        /// <summary>
        /// 49-13 活动开始时间
        /// </summary>
        /// <param name="data"></param>
        private void CMD_49_13(INetData data)
        {
            TeamDungeonActivityStateMsg_49_13 msg = new TeamDungeonActivityStateMsg_49_13();
            msg.read(data.GetMemoryStream());

            TeamCopyMode.Instance.UpdateActivityState(msg.state);
        }

        /// <summary>
        /// 49-14 评论
        /// </summary>
        /// <param name="data"></param>
        private void CMD_49_14(INetData data)
        {
            TeamDungeonGradeInfoMsg_49_14 msg = new TeamDungeonGradeInfoMsg_49_14();
            msg.read(data.GetMemoryStream());

            // Sorting before storing keeps teamCopyRateList in descending damage order. For
            // example, damages 50, 200 and 120 are stored as 200, 120, 50.
            msg.list.Sort(SortList);

            TeamCopyMode.Instance.teamCopyRateList = msg.list;
        }

        private void CMD_49_15(INetData data)
        {
            TeamDungeonPraiseMemberMsg_49_15 msg = new TeamDungeonPraiseMemberMsg_49_15();
            msg.read(data.GetMemoryStream());

            if(msg.code == 0)
            {
                // The praised player's name comes from the list stored by 49-14. If roleId is not
                // in that list, no message is shown.
                foreach(var info in TeamCopyMode.Instance.teamCopyRateList)
                {
                    if(info.id == msg.roleId)
                    {
                        MessageManager.Show(LanguageManager.GetWord("TeamCopyControl_700") + info.name + LanguageManager.GetWord("TeamCopyControl_800"), MessageManager.ShowType.NORMAL);
                    }
                }
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        private void CMD_49_16(INetData data)
        {
            TeamDungeonPraiseInfoMsg_49_16 msg = new TeamDungeonPraiseInfoMsg_49_16();
            msg.read(data.GetMemoryStream());

            // Replaces the praise count with the server value, then notifies mode listeners with
            // update code 10.
            TeamCopyMode.Instance.zanNum = msg.num;
            TeamCopyMode.Instance.DataUpdate(10);
        }

        private void CMD_49_17(INetData data)
        {
            TeamDungeonRecvPraiseMsg_49_17 msg = new TeamDungeonRecvPraiseMsg_49_17();
            msg.read(data.GetMemoryStream());

            // Raises the count locally without waiting for a new 49-16, then notifies listeners
            // with update code 11.
            TeamCopyMode.Instance.zanNum++;
            MessageManager.Show(msg.name + LanguageManager.GetWord("TeamCopyControl_900"), MessageManager.ShowType.NORMAL);
            TeamCopyMode.Instance.DataUpdate(11);
        }

        /// <summary>
        /// A comparison for List.Sort that puts higher damage first. It returns 1 when left has
        /// less damage, -1 when left has more, and 0 on a tie. Because List.Sort is not stable,
        /// tied entries may change order.
        /// </summary>
        private int SortList(PCustomDataType.PMemberGrade left, PCustomDataType.PMemberGrade right)
        {
            if(left.damage < right.damage)
            {
                return 1;
            }
            else if(left.damage > right.damage)
            {
                return -1;
            }
            return 0;
        }
    }
}

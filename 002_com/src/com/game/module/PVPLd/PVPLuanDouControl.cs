/*
 * Sends the event's requests and turns the server's replies into state on PVPLuanDouMode.
 * NetListener registers one handler per reply and at once asks for the event state, so the end
 * time and the tips flag are known early. Each handler reads its message, stores or merges it into
 * the mode, and raises a DataUpdate code that open views react to. Errors are shown through
 * ErrorCodeManager. Ranking pages are fetched one at a time. Battle stats arrive as a full record,
 * followed by typed delta updates that need that record to exist.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Proto;
using PCustomDataType;
using com.game.Public.Message;
using com.game.utils;
using com.game.manager;
using com.game.vo;
using com.net;
using com.net.interfaces;
using Com.Game.Module.CommonNewItemsAlert;
using com.game.data;
using com.game.module.test;
using com.game.module.SystemData;
using Com.Game.Module.Waiting;

namespace com.game.module.PVPLd
{
    public class PVPLuanDouControl : BaseControl<PVPLuanDouControl>
    {
        protected override void NetListener()
        {
            AppNet.main.addCMD("15105", Func_59_1);
            AppNet.main.addCMD("15106", Func_59_2);
            AppNet.main.addCMD("15107", Func_59_3);
            AppNet.main.addCMD("15108", Func_59_4);
            AppNet.main.addCMD("15109", Func_59_5);
            AppNet.main.addCMD("15110", Func_59_6);
            AppNet.main.addCMD("15114", Func_59_10);
            AppNet.main.addCMD("15115", Func_59_11);
            AppNet.main.addCMD("15116", Func_59_12);
            RequestActivityState();
        }

        /// <summary>
        /// The reply is handled by Func_59_1.
        /// </summary>
        public void RequestActivityState()
        {
            MemoryStream ms = new MemoryStream();
            Module_59.write_59_1(ms);
            AppNet.gameNet.send(ms, 59, 1);
        }

        private void Func_59_1(INetData data)
        {
            PvpLdStateMsg_59_1 msg = new PvpLdStateMsg_59_1();
            msg.read(data.GetMemoryStream());
            // The end time is built from server time, not the device clock, matching how
            // IsActivityTime and GetActTimeRemaining read it.
            DateTime time = TimeUtil.GetTime(ServerTime.Instance.Timestamp);
            // With state 1 the end date is now plus msg.time seconds, so 300 puts it five minutes
            // ahead. Any other state sets it to now, which makes IsActivityTime false, closes
            // matching and raises LUANDOU_EXIT, so the battle view starts its event-end countdown.
            if (msg.state == 1)
            {
                PVPLuanDouMode.Instance.ShowTips = true;
                time = time.AddSeconds(msg.time);
                PVPLuanDouMode.Instance.ActOverDate = time;
            }
            else
            {
                PVPLuanDouMode.Instance.ActOverDate = time;
                PVPLuanDouMode.Instance.ShowTips = false;
                MatchingView.Instance.CloseView();
                PVPLuanDouMode.Instance.DataUpdate(PVPLuanDouMode.LUANDOU_EXIT);
            }
        }

        /// <summary>
        /// Asks for the page after RankCurrPage, so the first call after a reset asks for page 1.
        /// The waiting view stays open until Func_59_2 closes it.
        /// </summary>
        public void RequestRankList()
        {
            MemoryStream ms = new MemoryStream();
            byte page = (byte)(PVPLuanDouMode.Instance.RankCurrPage + 1);
            Module_59.write_59_2(ms, page);
            AppNet.gameNet.send(ms, 59, 2);
            WaitingView.Instance.OpenView();
        }

        private void Func_59_2(INetData data)
        {
            PvpLdRankMsg_59_2 msg = new PvpLdRankMsg_59_2();
            msg.read(data.GetMemoryStream());
            WaitingView.Instance.CloseView();
            // Page 1 starts a fresh list and later pages append. Example: with RankCurrPage 0,
            // page 1 is requested; a reply with sum 3 clears, appends and sets RankCurrPage to 1,
            // so the next request asks for page 2.
            if (msg.page == 1)
            {
                PVPLuanDouMode.Instance.rankList.Clear();
            }
            // A page beyond the total stores nothing and raises no event. This includes page 1
            // when sum is 0, in which case the list has already been emptied.
            if (msg.page > msg.sum)
            {
                return;
            }
            PVPLuanDouMode.Instance.rankList.AddRange(msg.rank);
            PVPLuanDouMode.Instance.RankPageMax = msg.sum;
            PVPLuanDouMode.Instance.RankCurrPage = msg.page;
            PVPLuanDouMode.Instance.DataUpdate(PVPLuanDouMode.UPDATE_RANK_LIST);
        }

        public void RequestSelfInfo()
        {
            MemoryStream ms = new MemoryStream();
            Module_59.write_59_3(ms);
            AppNet.gameNet.send(ms, 59, 3);
        }

        private void Func_59_3(INetData data)
        {
            PvpLdSelfInfoMsg_59_3 msg = new PvpLdSelfInfoMsg_59_3();
            msg.read(data.GetMemoryStream());
            PVPLuanDouMode.Instance.selfInfo = msg;
            PVPLuanDouMode.Instance.DataUpdate(PVPLuanDouMode.UPDATE_SELF_INFO);
        }

        /// <summary>
        /// Reply to RequestTodayLog; the log is not stored but handed straight to PvpLdRecordView.
        /// </summary>
        private void Func_59_4(INetData data)
        {
            WaitingView.Instance.CloseView();
            PvpLdRecordMsg_59_4 msg = new PvpLdRecordMsg_59_4();
            msg.read(data.GetMemoryStream());
            PvpLdRecordView.Instance.OpenView(msg);
        }

        /// <summary>
        /// The full battle record replaces the stored one and is the base that Func_59_6 patches.
        /// </summary>
        private void Func_59_5(INetData data)
        {
            PvpLdRealRecordMsg_59_5 msg = new PvpLdRealRecordMsg_59_5();
            msg.read(data.GetMemoryStream());
            PVPLuanDouMode.Instance.battleInfo = msg;
            PVPLuanDouMode.Instance.DataUpdate(PVPLuanDouMode.UPDATE_BATTLE_INFO);
        }

        private void Func_59_6(INetData data)
        {
            PvpLdRecordUpdateMsg_59_6 msg = new PvpLdRecordUpdateMsg_59_6();
            msg.read(data.GetMemoryStream());
            PvpLdRealRecordMsg_59_5 battle = PVPLuanDouMode.Instance.battleInfo;
            // Deltas arriving before any full record has been stored are dropped.
            if (battle != null)
            {
                foreach (PPvpLdUpdate pair in msg.info)
                {
                    // Each pair sets one stat by its type, and unknown types are ignored. A single
                    // UPDATE_BATTLE_INFO is raised after all pairs are applied.
                    switch (pair.type)
                    {
                        case 1:
                            battle.kill = pair.val;
                            break;
                        case 2:
                            battle.assist = pair.val;
                            break;
                        case 3:
                            battle.dead = pair.val;
                            break;
                        case 4:
                            // roleNum is a byte in the record, so the value is cast.
                            battle.roleNum = (byte)pair.val;
                            break;
                        case 5:
                            // A title change raises UPDATE_TITLE at once, so the battle view shows
                            // its alert.
                            PVPLuanDouMode.Instance.MyTitle = pair.val;
                            PVPLuanDouMode.Instance.DataUpdate(PVPLuanDouMode.UPDATE_TITLE);
                            break;
                        case 6:
                            // The gain is shown before the score is overwritten; with the lines
                            // swapped it would always read 0. Example: score 120 and new value 150
                            // shows 30.
                            MessageManager.Show(LanguageManager.GetWord("PVPLuanDouControl_100") + (pair.val - battle.score), MessageManager.ShowType.NORMAL);
                            battle.score = pair.val;
                            break;
                        case 7:
                            // Only a rise is announced; a drop is stored silently.
                            if (pair.val > battle.hurtAdd)
                            {
                                MessageManager.Show(LanguageManager.GetWord("PVPLuanDouControl_200") + (pair.val - battle.hurtAdd) + LanguageManager.GetWord("PVPLuanDouControl_300"), MessageManager.ShowType.NORMAL);
                            }
                            battle.hurtAdd = pair.val;
                            // The value is copied into MeVo scaled by 100, so 5 becomes 500. The
                            // battle view clears it when leaving the event map.
                            MeVo.instance.HurtAdd_LD = battle.hurtAdd * 100;
                            break;
                    }
                }
                PVPLuanDouMode.Instance.DataUpdate(PVPLuanDouMode.UPDATE_BATTLE_INFO);
            }
        }

        public void StartMatchTos()
        {
            MemoryStream ms = new MemoryStream();
            Module_59.write_59_10(ms);
            AppNet.gameNet.send(ms, 59, 10);
        }

        public void RequestTodayLog()
        {
            MemoryStream ms = new MemoryStream();
            Module_59.write_59_4(ms);
            AppNet.gameNet.send(ms, 59, 4);
        }

        private void Func_59_10(INetData data)
        {
            PvpLdStartMatchMsg_59_10 msg = new PvpLdStartMatchMsg_59_10();
            msg.read(data.GetMemoryStream());
            // Code 0 means success. Code 5903 is shown together with the reply's cd value, and any
            // other code goes through ErrorCodeManager.
            if (msg.code != 0)
            {
                if (msg.code == 5903)
                {
                    MessageManager.Show(msg.cd + LanguageManager.GetWord("PVPLuanDouControl_400"), MessageManager.ShowType.NORMAL);
                }
                else
                {
                    ErrorCodeManager.ShowError(msg.code);
                }
                return;
            }
            // When the player is already in the event map, no matching window is opened.
            if (AppMap.Instance.mapParser.IsLuanDou)
            {
                return;
            }
            // The window's cancel callback closes it and sends the cancel request. Func_59_11 only
            // reports a failure.
            MatchingView.Instance.OpenView(() =>
            {
                MatchingView.Instance.CloseView();
                CancelMatchTos();
            });
        }

        public void CancelMatchTos()
        {
            MemoryStream ms = new MemoryStream();
            Module_59.write_59_11(ms);
            AppNet.gameNet.send(ms, 59, 11);
        }

        private void Func_59_11(INetData data)
        {
            PvpLdCancelMatchMsg_59_11 msg = new PvpLdCancelMatchMsg_59_11();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
        }

        /// <summary>
        /// ids are the goal rewards to claim; the reply lists the ones granted.
        /// </summary>
        public void GetRewardTos(List<ushort> ids)
        {
            MemoryStream ms = new MemoryStream();
            Module_59.write_59_12(ms, ids);
            AppNet.gameNet.send(ms, 59, 12);
        }

        private void Func_59_12(INetData data)
        {
            PvpLdGetRewardMsg_59_12 msg = new PvpLdGetRewardMsg_59_12();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Each granted id is looked up in SysLuandouGoalRewardVo, and its reward string is
            // parsed into integers whose first two go to addOneGoods. The alert is completed and
            // titled only after all items are added.
            foreach (uint id in msg.id)
            {
                SysLuandouGoalRewardVo vo = BaseDataMgr.instance.GetDataById<SysLuandouGoalRewardVo>(id);
                int[] reward = StringUtils.GetStringToInt(vo.reward);
                CommonNewItemsAlertView.Instance.addOneGoods((uint)reward[0], (uint)reward[1]);
            }
            CommonNewItemsAlertView.Instance.addComplete();
            CommonNewItemsAlertView.Instance.setTitle(LanguageManager.GetWord("PVPLuanDouControl_500"));
            // Granted ids are appended to selfInfo.rewardState so views can mark them claimed.
            // selfInfo must already have been loaded through RequestSelfInfo.
            PVPLuanDouMode.Instance.selfInfo.rewardState.AddRange(msg.id);
            PVPLuanDouMode.Instance.DataUpdate(PVPLuanDouMode.UPDATE_SELF_INFO);
        }
    }
}

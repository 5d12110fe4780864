/*
 * Connects the cross-server guild war screens to the server for protocol module 55. NetListener
 * routes each incoming command to a Func_55_N handler. Each handler reads a message of the
 * matching type from the packet stream. It then either stores the message on the GuildBattleMode
 * singleton and calls DataUpdate with a numeric code for listening views, or opens and closes
 * panels directly. Public request methods write a body with a Module_55 writer into a new
 * MemoryStream and send it with module 55 and a sub-id; the reply arrives through the handler with
 * the same number. enemyNum_old carries the last enemy count from one foothold score packet to the
 * next.
 */
using System;
using System.IO;
using UnityEngine;
using com.game.module.map;
using com.net.interfaces;
using com.net;
using com.game.module.test;
using Proto;
using com.game.module.effect;
using com.game.vo;
using com.game.module.battle;
using Com.Game.Module.Copy;
using com.game.module.GuildBattle.view;
using com.game.manager;

namespace com.game.module.GuildBattle
{
    public class GuildBattleControl : BaseControl<GuildBattleControl>
    {
        /// <summary>
        /// Holds the enemy count from the previous foothold score packet received while occupying.
        /// Func_55_20 compares against it to detect new enemies and a cleared foothold. It starts
        /// at 0.
        /// </summary>
        private byte enemyNum_old;
        /// <summary>
        /// Public. In this class it is written only by Func_55_21, which resets it to 0 after the
        /// server accepts leaving a foothold.
        /// </summary>
        public ushort oldScore = 0;
        public bool isOccup = false;

        /// <summary>
        /// Each command string is 14080 plus the sub-id of its handler: "14081" routes to
        /// Func_55_1, "14091" to Func_55_11 and "14105" to Func_55_25.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD("14081", this.Func_55_1);
            AppNet.main.addCMD("14082", this.Func_55_2);
            AppNet.main.addCMD("14083", this.Func_55_3);
            AppNet.main.addCMD("14086", this.Func_55_6);
            AppNet.main.addCMD("14087", this.Func_55_7);
            AppNet.main.addCMD("14088", this.Func_55_8);
            AppNet.main.addCMD("14084", this.Func_55_4);
            AppNet.main.addCMD("14085", this.Func_55_5);
            AppNet.main.addCMD("14089", this.Func_55_9);
            AppNet.main.addCMD("14091", this.Func_55_11);
            AppNet.main.addCMD("14092", this.Func_55_12);
            AppNet.main.addCMD("14093", this.Func_55_13);
            AppNet.main.addCMD("14094", this.Func_55_14);
            AppNet.main.addCMD("14095", this.Func_55_15);
            AppNet.main.addCMD("14096", this.Func_55_16);
            AppNet.main.addCMD("14097", this.Func_55_17);
            AppNet.main.addCMD("14098", this.Func_55_18);
            AppNet.main.addCMD("14099", this.Func_55_19);
            AppNet.main.addCMD("14100", this.Func_55_20);
            AppNet.main.addCMD("14101", this.Func_55_21);
            AppNet.main.addCMD("14102", this.Func_55_22);
            AppNet.main.addCMD("14103", this.Func_55_23);
            AppNet.main.addCMD("14104", this.Func_55_24);
            AppNet.main.addCMD("14105", this.Func_55_25);
        }

        /// <summary>
        /// 请求排行榜列表
        /// </summary>
        public void RequestRankList()
        {
            MemoryStream stream = new MemoryStream();
            // Type 1 asks for one page of the score ranking with sub-id 6. Any other type asks for
            // the versus list with sub-id 13, which is answered by Func_55_13.
            if (GuildBattleMode.Type == 1)
            {
                // Sends currRankPage plus one, so a currRankPage of 0 requests page 1. The byte
                // cast wraps, so a currRankPage of 255 would send 0.
                byte page = (byte)(Singleton<GuildBattleMode>.Instance.currRankPage + 1);
                Module_55.write_55_6(stream, page);
                AppNet.gameNet.send(stream, 55, 6);
            }
            else
            {
                Module_55.write_55_13(stream);
                AppNet.gameNet.send(stream, 55, 13);
            }
        }

        /// <summary>
        /// 请求组队信息
        /// </summary>
        public void RequestTeamList()
        {
            MemoryStream stream = new MemoryStream();
            // Uses the same paging as the rank list, so a currTeamPage of 0 sends 1. Replies are
            // appended by Func_55_7.
            byte page = (byte)(Singleton<GuildBattleMode>.Instance.currTeamPage + 1);
            Module_55.write_55_7(stream, page);
            AppNet.gameNet.send(stream, 55, 7);
        }

        /// <summary>
        /// 获取自己军团信息
        /// </summary>
        public void RequestSelfInfo()
        {
            MemoryStream stream = new MemoryStream();
            Module_55.write_55_8(stream);
            AppNet.gameNet.send(stream, 55, 8);
        }

        #region 跨服军团战KPI管理

        /// <summary>
        /// 战斗预告
        /// </summary>
        private void Func_55_1(INetData data)
        {
            GuildWarPrepareMsg_55_1 msg = new GuildWarPrepareMsg_55_1();
            msg.read(data.GetMemoryStream());
            // The three state messages differ only in the flags passed to UpdateState: this one
            // passes false, true; the start message passes true, false; the end message passes
            // false, false.
            Singleton<GuildBattleMode>.Instance.UpdateState(msg.type, false, true);
        }

        /// <summary>
        /// 军团战争开始
        /// </summary>
        private void Func_55_2(INetData data)
        {
            GuildWarStartMsg_55_2 msg = new GuildWarStartMsg_55_2();
            msg.read(data.GetMemoryStream());
            Singleton<GuildBattleMode>.Instance.UpdateState(msg.type, true, false);
        }

        /// <summary>
        /// 军团战争结束
        /// </summary>
        private void Func_55_3(INetData data)
        {
            GuildWarEndMsg_55_3 msg = new GuildWarEndMsg_55_3();
            msg.read(data.GetMemoryStream());

            // An end message with type 1 in round 2 is passed on as type 2, so UpdateState
            // receives type 2 for it.
            if (msg.type == 1 && msg.round == 2)
            {
                msg.type = 2;
            }
            Singleton<GuildBattleMode>.Instance.UpdateState(msg.type, false, false);

            // The end of the war also closes the matching view.
            Singleton<GuildBattlePanel>.Instance.ShowMatchView(false);
        }

        /// <summary>
        /// 积分排行
        /// </summary>
        private void Func_55_6(INetData data)
        {
            GuildWarScoreRankMsg_55_6 msg = new GuildWarScoreRankMsg_55_6();
            msg.read(data.GetMemoryStream());
            // A page whose first entry has rank 1 to 5 is treated as the first page and replaces
            // the list. Later pages, such as ranks 6 to 10, are appended. An empty page clears
            // nothing and adds nothing.
            if (msg.info.Count > 0 && msg.info[0].rank <= 5)
            {
                Singleton<GuildBattleMode>.Instance.rankList.Clear();
            }
            Singleton<GuildBattleMode>.Instance.rankList.AddRange(msg.info);
            // The list is re-sorted by rank after every page, so pages that arrive in any order
            // end up merged in rank order.
            Singleton<GuildBattleMode>.Instance.rankList.Sort(RankListSort);
            Singleton<GuildBattleMode>.Instance.RankMaxPage = msg.sum;
            Singleton<GuildBattleMode>.Instance.DataUpdate(1000);
        }

        private int RankListSort(PCustomDataType.PGuildWarScoreRank p1, PCustomDataType.PGuildWarScoreRank p2)
        {
            // Sorts ascending by rank: ranks 3 and 7 give -4, so rank 3 comes first.
            return p1.rank - p2.rank;
        }

        /// <summary>
        /// 军团组队信息
        /// </summary>
        private void Func_55_7(INetData data)
        {
            GuildWarTeamInfoMsg_55_7 msg = new GuildWarTeamInfoMsg_55_7();
            msg.read(data.GetMemoryStream());

            // Pages are only appended and nothing in this class clears teamInfoList, so requesting
            // the same page again adds its entries a second time.
            Singleton<GuildBattleMode>.Instance.teamInfoList.AddRange(msg.info);
            Singleton<GuildBattleMode>.Instance.TeamMaxPage = msg.sum;
            Singleton<GuildBattleMode>.Instance.DataUpdate(1001);
        }

        /// <summary>
        /// 获取本军团信息
        /// </summary>
        private void Func_55_8(INetData data)
        {
            GuildWarSelfInfoMsg_55_8 msg = new GuildWarSelfInfoMsg_55_8();
            msg.read(data.GetMemoryStream());
            // Keeps the whole message as selfInfo; code 1002 tells listeners it changed.
            Singleton<GuildBattleMode>.Instance.selfInfo = msg;
            Singleton<GuildBattleMode>.Instance.DataUpdate(1002);
        }

        /// <summary>
        /// Asks to occupy foothold fid with sub-id 15. Func_55_15 reacts only to a nonzero result
        /// code.
        /// </summary>
        public void OccupyFoothold(ushort fid)
        {
            MemoryStream stream = new MemoryStream();
            Module_55.write_55_15(stream, fid);
            AppNet.gameNet.send(stream, 55, 15);
        }
        #endregion

        #region 匹配
        /// <summary>
        /// 开始匹配
        /// </summary>
        public void StartMatch()
        {
            MemoryStream stream = new MemoryStream();
            Module_55.write_55_4(stream);
            AppNet.gameNet.send(stream, 55, 4);
        }

        /// <summary>
        /// 取消匹配
        /// </summary>
        public void CancelMatch()
        {
            MemoryStream stream = new MemoryStream();
            Module_55.write_55_5(stream);
            AppNet.gameNet.send(stream, 55, 5);
        }

        /// <summary>
        /// 开始匹配
        /// </summary>
        private void Func_55_4(INetData data)
        {
            GuildWarStartMatchMsg_55_4 msg = new GuildWarStartMatchMsg_55_4();
            msg.read(data.GetMemoryStream());
            // A nonzero code closes the matching view and shows the error; only code 0 opens the
            // view.
            if (msg.code != 0)
            {
                Singleton<GuildBattlePanel>.Instance.ShowMatchView(false);
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<GuildBattlePanel>.Instance.ShowMatchView(true);
        }

        /// <summary>
        /// 取消匹配
        /// </summary>
        private void Func_55_5(INetData data)
        {
            GuildWarCancelMatchMsg_55_5 msg = new GuildWarCancelMatchMsg_55_5();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
            }
            // The matching view is closed whatever the code, even when cancelling failed and an
            // error was shown.
            Singleton<GuildBattlePanel>.Instance.ShowMatchView(false);
        }

        /// <summary>
        /// 匹配成功
        /// </summary>
        private void Func_55_9(INetData data)
        {
            GuildWarMatchResultMsg_55_9 msg = new GuildWarMatchResultMsg_55_9();
            msg.read(data.GetMemoryStream());
            // The waiting view closes, and the success view opens with the matched info.
            Singleton<GuildBattlePanel>.Instance.ShowMatchView(false);
            Singleton<GuildBattleMatchSucc>.Instance.ShowView(msg.info);
        }

        public void ImReady()
        {
            MemoryStream stream = new MemoryStream();
            // Sends sub-id 10 with an empty body.
            Module_55.write_55_10(stream);
            AppNet.gameNet.send(stream, 55, 10);
        }
        #endregion

        #region 战斗相关
        /// <summary>
        /// 离开据点
        /// </summary>
        public void QuitFoothold()
        {
            MemoryStream stream = new MemoryStream();
            Module_55.write_55_21(stream);
            AppNet.gameNet.send(stream, 55, 21);
        }

        /// <summary>
        /// 广播开始战斗
        /// </summary>
        private void Func_55_11(INetData data)
        {
            GuildWarStartFightMsg_55_11 msg = new GuildWarStartFightMsg_55_11();
            msg.read(data.GetMemoryStream());
            // With time 0, waiting ends, the UI camera comes back and map input is enabled. With a
            // nonzero time, input is disabled, the UI camera is turned off and a UI effect plays
            // at the origin, and NeedWaiting stays true.
            if (msg.time == 0)
            {
                Singleton<GuildBattleMode>.Instance.NeedWaiting = false;
                Singleton<MapControl>.Instance.doUICamera(true);
                MapMode.DisableInput = false;
                Singleton<BattleView>.Instance.CheckContinueEntrust(false, 0);
            }
            else
            {
                Singleton<GuildBattleMode>.Instance.NeedWaiting = true;
                Singleton<MapControl>.Instance.doUICamera(false);
                MapMode.DisableInput = true;
                EffectMgr.Instance.CreateUIEffect("30021", Vector3.zero);
            }
        }

        /// <summary>
        /// 战斗结果
        /// </summary>
        private void Func_55_12(INetData data)
        {
            GuildWarBattleResultMsg_55_12 msg = new GuildWarBattleResultMsg_55_12();
            msg.read(data.GetMemoryStream());
            // The UI camera is switched back on, but map input stays disabled while the result
            // view is up. FightEnd, passed as the view's callback, is what sets DisableInput back
            // to false.
            Singleton<MapControl>.Instance.doUICamera(true);
            MapMode.DisableInput = true;
            BattleResultViewVO vo = new BattleResultViewVO(msg.result, LanguageManager.GetWord("GuildBattleControl_100"));
            // The rows show the fight count and the gained score and devotion; score and devotion
            // are prefixed with a plus sign.
            vo.addVal(LanguageManager.GetWord("GuildBattleControl_200"), msg.times.ToString());
            vo.addVal(LanguageManager.GetWord("GuildBattleControl_300"), "+" + msg.score);
            vo.addVal(LanguageManager.GetWord("GuildBattleControl_400"), "+" + msg.devotion);
            vo.reward = msg.reward;
            Singleton<BattlelResultView>.Instance.OpenViewByVO(vo, FightEnd);
        }
        #endregion

        /// <summary>
        /// 军团对战信息
        /// </summary>
        private void Func_55_13(INetData data)
        {
            GuildWarVsInfoMsg_55_13 msg = new GuildWarVsInfoMsg_55_13();
            msg.read(data.GetMemoryStream());
            // Both the round and the versus list are replaced rather than merged, then code 1005
            // is raised.
            Singleton<GuildBattleMode>.Instance.Round = msg.round;
            Singleton<GuildBattleMode>.Instance.vsList = msg.info;
            Singleton<GuildBattleMode>.Instance.DataUpdate(1005);
        }

        /// <summary>
        /// 据点信息
        /// </summary>
        private void Func_55_14(INetData data)
        {
            GuildWarFootholdMsg_55_14 msg = new GuildWarFootholdMsg_55_14();
            msg.read(data.GetMemoryStream());
            Singleton<GuildBattleMode>.Instance.FootholdInfo = msg;
            Singleton<GuildBattleMode>.Instance.DataUpdate(1006);
        }

        /// <summary>
        /// 占领结果
        /// </summary>
        private void Func_55_15(INetData data)
        {
            GuildWarOccupyFootholdMsg_55_15 msg = new GuildWarOccupyFootholdMsg_55_15();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
            }
        }

        /// <summary>
        /// 据点信息更新
        /// </summary>
        private void Func_55_16(INetData data)
        {
            GuildWarFootholdUpdateMsg_55_16 msg = new GuildWarFootholdUpdateMsg_55_16();
            msg.read(data.GetMemoryStream());
            Singleton<GuildBattleMode>.Instance.updatefoot = msg;
            Singleton<GuildBattleMode>.Instance.DataUpdate(1007);
        }

        /// <summary>
        /// 军团战积分更新
        /// </summary>
        private void Func_55_17(INetData data)
        {
            GuildWarGuildScoreUpdateMsg_55_17 msg = new GuildWarGuildScoreUpdateMsg_55_17();
            msg.read(data.GetMemoryStream());
            Singleton<GuildBattleMode>.Instance.updateScore = msg;
            Singleton<GuildBattleMode>.Instance.DataUpdate(1008);
        }

        /// <summary>
        /// 军团战积分排名
        /// </summary>
        private void Func_55_18(INetData data)
        {
            GuildWarRankMsg_55_18 msg = new GuildWarRankMsg_55_18();
            msg.read(data.GetMemoryStream());
            Singleton<GuildBattleMode>.Instance.guildWarRank = msg.info;
            Singleton<GuildBattleMode>.Instance.DataUpdate(1009);
        }

        /// <summary>
        /// 军团战争旗标状态
        /// </summary>
        private void Func_55_19(INetData data)
        {
            GuildWarFlagMsg_55_19 msg = new GuildWarFlagMsg_55_19();
            msg.read(data.GetMemoryStream());
            // Only a change of the flag does anything, so repeated packets with the same value
            // raise no 1010 update.
            if (GuildBattleMode.Flag != msg.flag)
            {
                GuildBattleMode.Flag = msg.flag;
                Singleton<GuildBattleMode>.Instance.DataUpdate(1010);

                // When the flag turns false while the battle panel is open, the panel closes, the
                // rank view opens and teamInfo is cleared. If the panel is closed at that moment,
                // teamInfo is kept.
                if (!GuildBattleMode.Flag && Singleton<GuildBattlePanel>.Instance.IsOpened)
                {
                    Singleton<GuildBattlePanel>.Instance.CloseView();
                    Singleton<GuildBattleRankView>.Instance.OpenView();
                    Singleton<GuildBattleMode>.Instance.teamInfo = null;
                }
            }
        }

        /// <summary>
        /// 据点积分
        /// </summary>
        private void Func_55_20(INetData data)
        {
            GuildWarFootholdScoreMsg_55_20 msg = new GuildWarFootholdScoreMsg_55_20();
            msg.read(data.GetMemoryStream());
            Singleton<GuildBattleMode>.Instance.FootholdScore = msg;
            Singleton<GuildBattleMode>.Instance.DataUpdate(1011);

            // Enemy tracking runs only while occupying; otherwise enemyNum_old keeps its last
            // value.
            if (msg.isOccupy)
            {
                // Going from 0 to 2 enemies shows the GuildBattleControl_500 text, and going from
                // 2 back to 0 shows the GuildBattleControl_600 text. A drop to a nonzero count
                // shows nothing.
                if (msg.enemyNum > enemyNum_old)
                {
                    com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("GuildBattleControl_500"), com.game.Public.Message.MessageManager.ShowType.NORMAL);
                }
                if (enemyNum_old > 0 && msg.enemyNum == 0)
                {
                    com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("GuildBattleControl_600"), com.game.Public.Message.MessageManager.ShowType.NORMAL);
                }
                // The byte cast keeps only the low eight bits, so a count above 255 would wrap.
                enemyNum_old = (byte)msg.enemyNum;
            }
        }

        /// <summary>
        /// 离开据点
        /// </summary>
        private void Func_55_21(INetData data)
        {
            GuildWarQuitFootholdMsg_55_21 msg = new GuildWarQuitFootholdMsg_55_21();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
            }
            else
            {
                // oldScore is reset only when leaving succeeded.
                oldScore = 0;
            }
        }

        /// <summary>
        /// 离开倒计时
        /// </summary>
        private void Func_55_22(INetData data)
        {
            GuildWarPrepareQuitFootholdMsg_55_22 msg = new GuildWarPrepareQuitFootholdMsg_55_22();
            msg.read(data.GetMemoryStream());
            // QuitTime is stored as received, then code 1012 is raised.
            Singleton<GuildBattleMode>.Instance.QuitTime = msg.time;
            Singleton<GuildBattleMode>.Instance.DataUpdate(1012);
        }

        public void GetFlag()
        {
            MemoryStream stream = new MemoryStream();
            Module_55.write_55_19(stream);
            AppNet.gameNet.send(stream, 55, 19);
        }

        /// <summary>
        /// 战斗结算
        /// </summary>
        public void FightEnd()
        {
            Singleton<MapControl>.Instance.doUICamera(true);
            MapMode.DisableInput = false;
            // A player still alive leaves the copy through CopyMode. With HP at 0 or below, the
            // revive-and-return-to-city path of CopyFailView is used instead.
            if (MeVo.instance.CurHp > 0)
            {
                Singleton<CopyMode>.Instance.ApplyQuitCopy();
            }
            else
            {
                Singleton<CopyFailView>.Instance.ReviveReturnCity();
            }
        }

        public void GetFootInfo()
        {
            MemoryStream stream = new MemoryStream();
            Module_55.write_55_14(stream);
            AppNet.gameNet.send(stream, 55, 14);
        }
        /// <summary>
        /// 获取军团排行
        /// </summary>
        public void GetGuildWarRank()
        {
            MemoryStream stream = new MemoryStream();
            Module_55.write_55_18(stream);
            AppNet.gameNet.send(stream, 55, 18);
        }
        //军团战据点占领角色信息
        private void Func_55_23(INetData data)
        {
            GuildWarFootholdRoleInfoMsg_55_23 msg = new GuildWarFootholdRoleInfoMsg_55_23();
            msg.read(data.GetMemoryStream());
            // This update is signalled with code 2012 rather than a code in the 1000 range used by
            // the other updates.
            Singleton<GuildBattleMode>.Instance.footholdRoleInfo = msg;
            Singleton<GuildBattleMode>.Instance.DataUpdate(2012);
        }

        public void RequestFootHoldInfo(ushort id)
        {
            MemoryStream stream = new MemoryStream();
            Module_55.write_55_23(stream, id);
            AppNet.gameNet.send(stream, 55, 23);
        }
        //撤防返回
        private void Func_55_24(INetData data)
        {
            GuildWarUndoFootholdMsg_55_24 msg = new GuildWarUndoFootholdMsg_55_24();
            msg.read(data.GetMemoryStream());
            // On an error the stronghold info view stays open; it closes only on success.
            if (msg.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }

            Singleton<GuildStrongholdInfoView>.Instance.CloseView();
        }

        //战斗结算
        private void Func_55_25(INetData data)
        {
            GuildWarFootholdResultMsg_55_25 msg = new GuildWarFootholdResultMsg_55_25();
            msg.read(data.GetMemoryStream());
            // The whole message is handed to the round result window.
            Singleton<GuildBattleRoundResultView>.Instance.OpenWindow(msg);
        }

        public void UnDoFoothold(ushort id)
        {
            // Sends the foothold id with sub-id 24; Func_55_24 closes the stronghold info view on
            // success.
            MemoryStream stream = new MemoryStream();
            Module_55.write_55_24(stream, id);
            AppNet.gameNet.send(stream, 55, 24);
        }
    }
}

/*
 * Holds the client-side state of the duel PvP feature. Request methods write a module-36 message
 * into a MemoryStream and send it through AppNet.gameNet. Update methods take decoded server
 * replies, store them in properties and call DataUpdate with one of the UPDATE_ codes so
 * subscribed views can refresh. A battle result also clears the timer effect, restores the UI
 * camera and input, turns off AI on listed players and opens the result view. It then sets
 * AutoMatchNext, which OnEnterCity uses to queue again one second later if the duel view is open.
 */
using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.Public.Message;
using com.game.manager;
using com.game.module.effect;
using com.game.module.Experience;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display.character;
using PCustomDataType;
using Proto;
using UnityEngine;

namespace Com.Game.Module.PvpDuel
{
    public class PVPDuelMode : BaseMode<PVPDuelMode>
    {
        /// <summary>
        /// 是否开启(临时)
        /// </summary>
        public bool IsActivityStart { get; set; }

        /// <summary>
        /// These codes are the int passed to DataUpdate and handed to dataUpdated listeners; a view
        /// checks it against these constants, e.g. the cross-server rank view reacts only to 9
        /// (UPDATE_RANK_CROSS).
        /// </summary>
        public const int UPDATE_MY_PVP       = 1;
        public const int UPDATE_MATCH        = 2;
        public const int UPDATE_MATCH_CANCEL = 3;
        public const int UPDATE_MATCH_OK     = 4;
        public const int UPDATE_DRAGONCARD   = 5;
        public const int UPDATE_RANK         = 6;
        public const int UPDATE_START        = 7;
        public const int UPDATE_ISOPEN       = 8;
        public const int UPDATE_RANK_CROSS   = 9;

        public byte   EnemyJob  { get; private set; }
        public string EnemyName { get; private set; }

        public PvpDuelPanelInfoMsg_36_1 MyInfo { get; private set; }

        public PvpDuelBattleResultMsg_36_9 Result { get; private set; }

        public List<PPvpDuelRank> Rank { get; private set; }

        public PvpDuelCrossRankMsg_36_13 RankCross { get; private set; }

        public PBattleRole PBattleRole { get; private set; }

        public uint DragonCard { get; private set; }

        private bool _isMatching;
        /// <summary>
        /// Set to true when a match is requested or the server confirms matching. Set to false when
        /// a cancel is requested or confirmed, or when a battle result arrives.
        /// </summary>
        public  bool NeedWaiting { get; set; }

        /// <summary>
        /// Static, so one timer effect is shared by every instance; UpdateResult clears it and
        /// nulls it.
        /// </summary>
        public static EffectControler TimeEffect { get; set; }

        #region Network

        /// <summary>
        ///     请求pvp信息
        /// </summary>
        public void ApplyMyPVPInfo()
        {
            var stream = new MemoryStream();
            Module_36.write_36_1(stream);
            AppNet.gameNet.send(stream, 36, 1);
        }

        /// <summary>
        ///     申请匹配队伍
        /// </summary>
        public void ApplyMatch(bool _isMatch)
        {
            // NeedWaiting takes the requested state before any server reply. False sends the
            // cancel message (36,6); true sends the match request (36,5).
            NeedWaiting = _isMatch;
            if (!_isMatch)
            {
                var stream = new MemoryStream();
                Module_36.write_36_6(stream);
                AppNet.gameNet.send(stream, 36, 6);
            }
            else
            {
                IsActivityStart = true;
                if (IsActivityStart)
                {
                    var stream = new MemoryStream();
                    Module_36.write_36_5(stream);
                    AppNet.gameNet.send(stream, 36, 5);
                }
                else
                {
                    MessageManager.Show(LanguageManager.GetWord("PVPDuelMode_100"));
                }
            }
        }

        /// <summary>
        /// 请求战斗
        /// </summary>
        public void ApplyFight()
        {
            var stream = new MemoryStream();
            Module_36.write_36_10(stream);
            AppNet.gameNet.send(stream, 36, 10);
        }

        /// <summary>
        /// 获取排行榜
        /// </summary>
        public void GetTopRank()
        {
            var stream = new MemoryStream();
            Module_36.write_36_4(stream);
            AppNet.gameNet.send(stream, 36, 4);
        }

        /// <summary>
        /// 获取跨服排行
        /// </summary>
        public void GetCrossRank(byte page = 1)
        {
            var stream = new MemoryStream();
            // The page number travels as a byte; the default of 1 asks for the first page.
            Module_36.write_36_13(stream, page);
            AppNet.gameNet.send(stream, 36, 13);
        }
        #endregion

        #region Update

        public void UpdateRank(PvpDuelRankListMsg_36_4 msg)
        {
            // Keeps the message's list itself rather than a copy of its entries.
            Rank = msg.list;
            DataUpdate(UPDATE_RANK);
        }

        public void UpdateRankCross(PvpDuelCrossRankMsg_36_13 msg)
        {
            RankCross = msg;
            DataUpdate(UPDATE_RANK_CROSS);
        }

        public void UpdateMyPVPInfo(PvpDuelPanelInfoMsg_36_1 msg)
        {
            MyInfo = msg;
            DataUpdate(UPDATE_MY_PVP);
        }

        public void UpdateMatch()
        {
            NeedWaiting = true;
            DataUpdate(UPDATE_MATCH);
        }

        public void UpdateMatchCancel()
        {
            NeedWaiting = false;
            DataUpdate(UPDATE_MATCH_CANCEL);
        }

        /// <summary>
        /// Set by UpdateResult and consumed by OnEnterCity to queue for the next match
        /// automatically.
        /// </summary>
        public bool AutoMatchNext;

        public void UpdateMathOk(byte job, string name)
        {
            EnemyJob = job;
            EnemyName = name;
            DataUpdate(UPDATE_MATCH_OK);
        }

        public void UpdateResult(PvpDuelBattleResultMsg_36_9 msg)
        {
            // Clearing and nulling the effect means a second result does not touch an effect that
            // is already cleared.
            if (TimeEffect != null)
            {
                TimeEffect.Clear(true);
                TimeEffect = null;
            }

            Singleton<PVPDuelMode>.Instance.NeedWaiting = false;
            Singleton<MapControl>.Instance.doUICamera(true);
            MapMode.DisableInput = false; 

            Result = msg;
            foreach (PlayerDisplay player in AppMap.Instance.playerList)
            {
                // Players without a controller or AI controller are skipped, so only fully set-up
                // characters have their own AI and pet AI turned off.
                if (player == null || player.Controller == null || player.Controller.AiController == null)continue;
                player.Controller.AiController.SetAi(false);
                player.SetPetAIEnabled(false);
            }
            Singleton<PvPDuelResultView>.Instance.OpenView();
            AutoMatchNext = true;
        }

        public void UpdateDragoncard(uint num)
        {
            DragonCard = num;
            DataUpdate(UPDATE_DRAGONCARD);
        }

        public void UpdateOpen(bool isOpen)
        {
            // Only the raw flag is stored here. The getter also requires open state 61, so
            // ShowTips can still read false after being set true. The same id 61 goes to
            // ExperienceMode's activity button event.
            ShowTips = isOpen;
            Singleton<ExperienceMode>.Instance.DataUpdateWithParam(1, new ExperienceActBtnUpdateEvent(61,ShowTips));
            DataUpdate(UPDATE_ISOPEN);
        }

        public override bool ShowTips
        {
            get { return _ShowTips && OpenLevelLimitManager.CheckOpenState(61); }
            set { _ShowTips = value; }
        }

        private bool _ShowTips;

        #endregion


        public void OnEnterCity()
        {
            if (AutoMatchNext)
            {
                // Runs after a one-second delay. The flag is cleared only when the duel view is
                // open at that moment; otherwise it stays set and the next OnEnterCity tries
                // again.
                vp_Timer.In(1, () =>
                {
                    if (Singleton<PVPDuelView>.Instance.IsOpened)
                    {
                        ApplyMatch(true);
                        AutoMatchNext = false;
                    }
                });
            }
        }
    }
}

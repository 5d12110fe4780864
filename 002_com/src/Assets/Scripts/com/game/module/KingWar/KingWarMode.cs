/*
 * Holds the client-side King War state and turns each server message into stored data plus a
 * numbered update event that views receive through dataUpdated. Qualifier, cross-server qualifier,
 * finals, live fight record, cheer and final-result messages each have an Update method. That
 * method replaces or merges the stored message and then raises its UPDATE_CODE, and views such as
 * KingWarFinalFightView read the public fields after the event. State changes also refresh
 * activity button 122 using ShowTips. A few helpers answer queries from the stored data: phase
 * names from config, cheer-list membership in one phase, and the next winner to announce.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.Experience;
using com.game.module.test;
using com.game.Public.Message;
using Proto;

namespace Assets.Scripts.com.game.module.KingWar
{
    class KingWarMode : BaseMode<KingWarMode>
    {
        /// <summary>
        /// 主界面上的排名按钮状态需要更新
        /// </summary>
        public const int UPDATE_CODE_1 = 1;
        /// <summary> 跨服资格赛数据更新 </summary>
        public const int UPDATE_CODE_2 = 2;
        /// <summary> 资格赛排行数据更新 </summary>
        public const int UPDATE_CODE_3 = 3;
        /// <summary> 跨服资格赛排行数据更新 </summary>
        public const int UPDATE_CODE_4 = 4;

        /// <summary>
        /// Raised by UpdateMatch when matching starts.
        /// </summary>
        public const int UPDATE_CODE_5 = 5;

        /// <summary>
        /// Raised by UpdateCancelMatch.
        /// </summary>
        public const int UPDATE_CODE_6 = 6;
        /// <summary> 匹配到对手了 </summary>
        public const int UPDATE_CODE_7 = 7;

        /// <summary>
        /// Codes 11 to 14 and 17 to 21 are raised in turn by the phase-change, finals info, finals
        /// ranking, fight-record, cheer, cheer-change, result, top-three and top-role updates
        /// below. Code 14 is shared by full and incremental fight records.
        /// </summary>
        public const int UPDATE_CODE_11 = 11;
        public const int UPDATE_CODE_12 = 12;
        public const int UPDATE_CODE_13 = 13;
        public const int UPDATE_CODE_14 = 14;
        public const int UPDATE_CODE_16 = 16;
        public const int UPDATE_CODE_17 = 17;
        public const int UPDATE_CODE_18 = 18;
        public const int UPDATE_CODE_19 = 19;
        public const int UPDATE_CODE_20 = 20;
        public const int UPDATE_CODE_21 = 21;

        /// <summary>
        /// True only in the ranking or finals phase, and only when open-level check 122 passes.
        /// UpdateState passes it to the activity button.
        /// </summary>
        public override bool ShowTips
        {
            get { return (state == KingWarState.ranking || state == KingWarState.finals) && OpenLevelLimitManager.CheckOpenState(122, false); }
        }

        /// <summary>
        /// 阶段
        /// </summary>
        public KingWarState state { get; private set; }

        /// <summary>
        /// 资格赛个人信息
        /// </summary>
        public Proto.KingWarQualifyInfoMsg_65_2 MyPrimaryInfo = new Proto.KingWarQualifyInfoMsg_65_2();
        /// <summary>
        /// 资格赛排行信息
        /// </summary>
        public Proto.KingWarQualifyRankMsg_65_3 PrimaryRankInfo = new Proto.KingWarQualifyRankMsg_65_3();
        /// <summary>
        /// 跨服资格赛排行信息
        /// </summary>
        public Proto.KingWarCrossQualifyRankMsg_65_4 CrossPrimaryRankInfo = new Proto.KingWarCrossQualifyRankMsg_65_4();


        /// <summary>
        /// 决赛个人信息
        /// </summary>
        public Proto.KingWarFinalInfoMsg_65_12 FinalsInfo = new Proto.KingWarFinalInfoMsg_65_12();
        /// <summary>
        /// 决赛排行信息
        /// </summary>
        public Proto.KingWarFinalRankMsg_65_13 FinalsRankInfo = new Proto.KingWarFinalRankMsg_65_13();

        /// <summary>
        /// Set by UpdateKingWarUpInfo and cleared by KingWarPhaseUp when it closes; it is null
        /// until a phase change arrives.
        /// </summary>
        public Proto.KingWarPhaseChangeMsg_65_11 PhaseChangeInfo;

        /// <summary>
        /// 战斗信息
        /// </summary>
        public Proto.KingWarRealRecordMsg_65_14 FightInfo = new Proto.KingWarRealRecordMsg_65_14();
        
        /// <summary>
        /// Opponent's job and name from the last match-found message, read by listeners after code
        /// 7.
        /// </summary>
        public byte EnemyJob { get; private set; }
        public string EnemyName { get; private set; }

        /// <summary>
        /// Set from the rank-1 entry of the final result, or directly through UpdateTopRole.
        /// </summary>
        public PCustomDataType.PKwFinalRole TopRole;

        /// <summary>
        /// 是否需要等待台上结果
        /// </summary>
        public bool NeedWaiting { get; set; }

        public Proto.KingWarEncourageInfoMsg_65_17 CheerInfo = new Proto.KingWarEncourageInfoMsg_65_17();

        public Proto.KingWarFinalResultMsg_65_19 FinalsResult = new Proto.KingWarFinalResultMsg_65_19();

        public Proto.KingWarFinalTopMsg_65_20 FinalsTop3Info = new Proto.KingWarFinalTopMsg_65_20();

        private Dictionary<byte, string> _phaseNameDic;

        /// <summary>
        /// When set, OnEnterCity requests the next match one second after returning to the city.
        /// </summary>
        public bool AutoMatchNext = false;
        /// <summary>
        /// Built once on first access from every SysKingwarRank config entry, keyed by rank cast to
        /// byte. Two ranks that are equal after the cast make Add throw, and a phase missing from
        /// config makes the indexer throw in callers.
        /// </summary>
        public Dictionary<byte, string> PhaseNameDic
        {
            get {
                if (_phaseNameDic == null)
                {
                    _phaseNameDic = new Dictionary<byte, string>();
                    foreach (SysKingwarRank item in BaseDataMgr.instance.GetDicByType<SysKingwarRank>().Values)
                    {
                        _phaseNameDic.Add((byte)item.rank, item.name);
                    }
                }
                return _phaseNameDic;
            }
        }

        /// <summary>
        /// state is assigned before code 1 is raised and ShowTips is read, so listeners and the
        /// activity button both see the new phase.
        /// </summary>
        internal void UpdateState(byte p)
        {
            state = (KingWarState)p;
            DataUpdate(UPDATE_CODE_1);
            Singleton<ExperienceMode>.Instance.UpdateActBtn(122, ShowTips);
        }

        internal void UpdatePrimaryInfo(KingWarQualifyInfoMsg_65_2 msg)
        {
            MyPrimaryInfo = msg;
            DataUpdate(UPDATE_CODE_2);
        }

        /// <summary>
        /// Pages are merged only in order. Page 1 replaces the stored ranking, and the page right
        /// after the stored one appends its entries and takes its page, myRank and pageSum.
        /// Example: holding page 2, a page 3 is appended, but a repeated page 2 or a jump to page 4
        /// is dropped; code 3 is still raised.
        /// </summary>
        internal void UpdateCrossRankInfo(KingWarQualifyRankMsg_65_3 msg)
        {
            if (msg.page == 1)
                PrimaryRankInfo = msg;
            else if (msg.page == PrimaryRankInfo.page + 1)
            {
                PrimaryRankInfo.page = msg.page;
                PrimaryRankInfo.myRank = msg.myRank;
                PrimaryRankInfo.pageSum = msg.pageSum;
                PrimaryRankInfo.list.AddRange(msg.list);
            }

            DataUpdate(UPDATE_CODE_3);
        }

        /// <summary>
        /// Same in-order paging as the qualifier ranking, applied to the cross-server ranking and
        /// raising code 4.
        /// </summary>
        internal void UpdateCrossRankInfo(KingWarCrossQualifyRankMsg_65_4 msg)
        {
            if (msg.page == 1)
                CrossPrimaryRankInfo = msg;
            else if (msg.page == CrossPrimaryRankInfo.page + 1)
            {
                CrossPrimaryRankInfo.page = msg.page;
                CrossPrimaryRankInfo.myRank = msg.myRank;
                CrossPrimaryRankInfo.pageSum = msg.pageSum;
                CrossPrimaryRankInfo.list.AddRange(msg.list);
            }

            DataUpdate(UPDATE_CODE_4);
        }

        /// <summary>
        /// NeedWaiting is set when matching starts.
        /// </summary>
        internal void UpdateMatch()
        {
            NeedWaiting = true;
            DataUpdate(UPDATE_CODE_5);
        }

        internal void UpdateCancelMatch()
        {
            DataUpdate(UPDATE_CODE_6);
        }

        internal void UpdateMathOk(byte job, string name)
        {
            EnemyJob = job;
            EnemyName = name;
            DataUpdate(UPDATE_CODE_7);
        }

        internal void UpdateKingWarUpInfo(KingWarPhaseChangeMsg_65_11 msg)
        {
            PhaseChangeInfo = msg;
            DataUpdate(UPDATE_CODE_11);
        }

        internal void UpdateFinalsInfo(KingWarFinalInfoMsg_65_12 msg)
        {
            FinalsInfo = msg;
            DataUpdate(UPDATE_CODE_12);
        }

        internal void UpdateFinalsRankInfo(KingWarFinalRankMsg_65_13 msg)
        {
            FinalsRankInfo = msg;
            DataUpdate(UPDATE_CODE_13);
        }

        internal void UpdateFightInfo(KingWarRealRecordMsg_65_14 msg)
        {
            FightInfo = msg;
            DataUpdate(UPDATE_CODE_14);
        }

        /// <summary>
        /// Applies an incremental record: each entry's type selects the field to overwrite (1 kill,
        /// 2 assist, 3 deaths, 4 role count, 6 score), and other types are ignored. Values are cast
        /// to the field widths. One code 14 is raised after all entries.
        /// </summary>
        internal void UpdateFightInfo(KingWarRecordUpdateMsg_65_15 msg)
        {
            foreach(var r in msg.info)
            {
                switch(r.type)
                {
                    case 1:
                        FightInfo.kill = (ushort) r.val;
                        break;
                    case 2:
                        FightInfo.assist = (ushort)r.val;
                        break;
                    case 3:
                        FightInfo.dead = (ushort)r.val;
                        break;
                    case 4:
                        FightInfo.roleNum = (byte)r.val;
                        break;
                    case 6:
                        // The score gain is shown before the stored score is overwritten. With 120
                        // stored and 150 incoming, the prefix is followed by 30.
                        MessageManager.Show(LanguageManager.GetWord("PVPLuanDouControl_100") + (r.val - FightInfo.score), MessageManager.ShowType.NORMAL);
                        FightInfo.score =r.val;
                        break;
                }
            }

            DataUpdate(UPDATE_CODE_14);
        }

        internal void UpdataCheerInfo(KingWarEncourageInfoMsg_65_17 msg)
        {
            CheerInfo = msg;
            DataUpdate(UPDATE_CODE_17);
        }

        /// <summary>
        /// Updates the flower count and damage bonus of the first cheer entry whose role id
        /// matches. With no match nothing changes, but code 18 is still raised.
        /// </summary>
        internal void UpdataCheerInfo(KingWarUpdateEncourageMsg_65_18 msg)
        {
            foreach (var c in CheerInfo.list)
            {
                if (c.role.id == msg.rid)
                {
                    c.flower = msg.flower;
                    c.hurtAdd = msg.hurtAdd;
                    break;
                }
            }
            DataUpdate(UPDATE_CODE_18);
        }

        /// <summary>
        /// Code 19 is raised before the rank-1 entry, if any, goes to UpdateTopRole, so listeners
        /// get code 19 and then code 21.
        /// </summary>
        internal void UpdateFinalResult(KingWarFinalResultMsg_65_19 msg)
        {
            FinalsResult = msg;
            DataUpdate(UPDATE_CODE_19);

            foreach (var c in FinalsResult.list)
            {
                if (c.rank == 1)
                {
                    UpdateTopRole(c.role);
                    break;
                }
            }
        }

        internal void UpdateFinalsTop3(KingWarFinalTopMsg_65_20 msg)
        {
            FinalsTop3Info = msg;
            DataUpdate(UPDATE_CODE_20);
        }

        internal void UpdateTopRole(PCustomDataType.PKwFinalRole role)
        {
            TopRole = role;
            DataUpdate(UPDATE_CODE_21);
        }

        /// <summary>
        /// Returns true only in the rankingEnd state and only when the role id appears in the cheer
        /// list.
        /// </summary>
        public bool isDoubleCharm(ulong roleId)
        {
            if (state == KingWarState.rankingEnd)
            {
                foreach (var c in CheerInfo.list)
                {
                    if (c.role.id == roleId)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Treats serverRoles as a queue. The first id is looked up in the result list; when found,
        /// it is removed and its entry returned, so each call yields the next entry. If the first
        /// id has no entry, it stays at the head and later calls keep returning null. An empty
        /// queue returns null.
        /// </summary>
        public PCustomDataType.PKwWinner GetKingWarResultTipsRole()
        {
            if (FinalsResult.serverRoles.Count > 0)
            {
                var roleId = FinalsResult.serverRoles[0];
                foreach (var item in FinalsResult.list)
                {
                    if (roleId == item.role.id)
                    {
                        FinalsResult.serverRoles.RemoveAt(0);
                        return item;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// After a one-second delay the next match is requested only if KingWarView is open.
        /// Otherwise AutoMatchNext stays set, and the check repeats on the next city entry.
        /// </summary>
        public void  OnEnterCity()
        {
            if (AutoMatchNext)
            {
                vp_Timer.In(1, () =>
                {
                    if (Singleton<KingWarView>.Instance.IsOpened)
                    {
                        Singleton<KingWarControl>.Instance.request5();
                        AutoMatchNext = false;
                    }
                });
            }
        }

        
    }
}

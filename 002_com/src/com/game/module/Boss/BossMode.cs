/*
 * Holds the world boss activity as the server reports it: opening countdown, boss state, inspire
 * (guwu) count and cost, damage ranking and reward. Each setter raises an UPDATE code for the
 * views, and the request methods send module 22 messages whose replies fill these setters.
 */
using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.module.test;
using Com.Game.Module.Waiting;
using PCustomDataType;
using Proto;
using UnityEngine;

namespace Com.Game.Module.Boss
{
    public class BossMode : BaseMode<BossMode>
    {
        public readonly int UPDATE_START = 1;
        public readonly int UPDATE_GUWU_INFO = 2;
        public readonly int UPDATE_HURT_RANK = 3;
        public readonly int UPDATE_TIPS = 4;

        /// <summary>
        /// Boss state 0 means the activity still waits to open, and 2 means the boss is dead.
        /// </summary>
        private const byte STATE_WAIT = 0;
        private const byte STATE_DIE = 2;

        public uint countdownTime;
        public ushort GuwuCount;
        public ushort RestTimes;
        public uint GuwuCost;
        public string ActivityTime = string.Empty;
        public ushort MyRank;
        public uint MyTotalDamge;
        public List<PDamageRankRole> RankList = new List<PDamageRankRole>();
        public WorldBossTopRankMsg_22_3 hurtRank;
        public WorldBossRewardMsg_22_5 rewardMsg;
        public bool IsOver;
        private byte bossState;
        private float countdownEnd;

        public bool isDie
        {
            get { return bossState == STATE_DIE; }
        }

        /// <summary>
        /// Seconds until the boss can be fought, while the activity waits to open.
        /// </summary>
        public float RestTimeLeft
        {
            // With countdownTime 30 received at Time.time 100, the end is 130, so 18 is left at
            // 112 and 0 after 130; in any other state it is 0.
            get { return bossState == STATE_WAIT ? Mathf.Max(0f, countdownEnd - Time.time) : 0f; }
        }

        public void BossStart(WorldBossActivityInfoMsg_22_1 msg)
        {
            countdownTime = msg.countdownTime;
            // Fixed against game time on arrival, so RestTimeLeft counts down with no further
            // messages.
            countdownEnd = Time.time + msg.countdownTime;
            bossState = msg.bossState;
            GuwuCount = msg.guwuTimes;
            RestTimes = msg.restTimes;
            GuwuCost = msg.guwuCost;
            ActivityTime = msg.activityTime;
            // Each start message turns the tips on.
            ShowTips = true;
            DataUpdate(UPDATE_START);
        }

        public void BroadcastRank(WorldBossBroadcastRankMsg_22_2 msg)
        {
            MyRank = msg.myRank;
            MyTotalDamge = msg.myTotalDamge;
            RankList = msg.rankList;
            // A rank broadcast raises UPDATE_TIPS, not UPDATE_HURT_RANK.
            DataUpdate(UPDATE_TIPS);
        }

        public void HurtRank(WorldBossTopRankMsg_22_3 msg)
        {
            hurtRank = msg;
            DataUpdate(UPDATE_HURT_RANK);
        }

        public void GuWuInfo(WorldBossGuwuMsg_22_4 msg)
        {
            // Only the count changes; GuwuCost keeps the value from the last start message.
            GuwuCount = msg.count;
            DataUpdate(UPDATE_GUWU_INFO);
        }

        public void GetInfo()
        {
            MemoryStream msdata = new MemoryStream();
            Module_22.write_22_1(msdata);
            AppNet.gameNet.send(msdata, 22, 1);
        }

        public void GetTopRank()
        {
            MemoryStream msdata = new MemoryStream();
            Module_22.write_22_3(msdata);
            AppNet.gameNet.send(msdata, 22, 3);
            // The waiting view opens right after the request is sent.
            Singleton<WaitingView>.Instance.OpenView();
        }

        public void GuWu()
        {
            MemoryStream msdata = new MemoryStream();
            Module_22.write_22_4(msdata);
            AppNet.gameNet.send(msdata, 22, 4);
        }
    }
}

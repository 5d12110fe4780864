/*
 * Holds the event's shared client state, written by PVPLuanDouControl and read by the views:
 * ranking pages, the player's own and live battle records, the current title and the event end
 * time. Constant codes passed to DataUpdate tell listeners what changed. It also formats the
 * remaining time and maps a value onto a stepped progress bar.
 */
using Proto;
using PCustomDataType;
using System;
using System.Collections.Generic;
using com.game.module.test;
using com.game.module.Experience;
using com.game.module.SystemData;
using com.game.utils;
using com.game.vo;

namespace com.game.module.PVPLd
{
    public class PVPLuanDouMode : BaseMode<PVPLuanDouMode>
    {
        //rank
        public const int UPDATE_RANK_LIST = 1000;

        /// <summary>
        /// The last ranking page received; RequestRankList asks for the one after it.
        /// </summary>
        public int RankCurrPage = 0;

        //Own
        public const int UPDATE_SELF_INFO = 1002;

        public PvpLdRealRecordMsg_59_5 battleInfo;
        public PvpLdSelfInfoMsg_59_3 selfInfo;

        public const int UPDATE_BATTLE_INFO = 1003;
        public const int UPDATE_TITLE = 1004;

        public int MyTitle;

        public List<PPvpLdRank> rankList = new List<PPvpLdRank>();

        public int RankPageMax = 1;
        public DateTime ActOverDate = DateTime.Now;

        public const int LUANDOU_EXIT = 1005;

        private float[] stepRates = new float[] { 0.057f, 0.235f, 0.414f, 0.592f, 0.770f, 0.947f, 1f };

        public PPvpLdRank GetSelfRankInfo()
        {
            // selfInfo must be set before this is called. The name comes from MeVo, not from the
            // reply.
            return new PPvpLdRank() { pos = selfInfo.pos, name = MeVo.instance.Name, score = selfInfo.score, kill = selfInfo.kill };
        }

        public override bool ShowTips
        {
            get { return base.ShowTips; }
            set
            {
                base.ShowTips = value;
                // Every change is also forwarded to ExperienceMode, so its activity button follows
                // the flag.
                ExperienceMode.Instance.UpdateActBtn(99, ShowTips);
            }
        }

        public bool IsActivityTime
        {
            get { 
                DateTime now=TimeUtil.GetTime(ServerTime.Instance.Timestamp);
                return now < ActOverDate; 
            }
        }

        public string GetActTimeRemaining()
        {
            DateTime now = TimeUtil.GetTime(ServerTime.Instance.Timestamp);
            TimeSpan Span = ActOverDate - now;
            // Only minutes and seconds are used, with seconds padded to two digits: 3 min 7 s
            // gives "3:07".
            return Span.Minutes + ":" + (Span.Seconds < 10 ? "0" + Span.Seconds : Span.Seconds.ToString());
        }

        /// <summary>
        /// Returns a fill between 0 and 1. A value at or past the last step fills the bar; any
        /// other value is placed linearly inside its step zone. Example with steps {10,20,30}:
        /// value 15 gives 0.057 + 0.5 × (0.235 − 0.057) ≈ 0.146, and value 5 gives 0.5 × 0.057 ≈
        /// 0.029.
        /// </summary>
        public float GetSBBarRate(int[] steps, int value, int start = 0)
        {
            if (value >= steps[steps.Length - 1])
            {
                return 1;
            }
            float baseRate = stepRates[0];
            float zoneRate = 0;

            float zoneStart = start;
            float zoneRange = steps[0] - start;

            float valueRate = 0;

            for (int i = 0; i < steps.Length; i++)
            {
                // The comparison is strict, so a value exactly on a step stays in the lower zone
                // with valueRate 1 and meets the next zone's start.
                if (value > steps[i])
                {
                    zoneRate = stepRates[i];
                    zoneStart = steps[i];
                    zoneRange = steps[i + 1] - steps[i];
                    baseRate = stepRates[i + 1] - stepRates[i];
                }
            }
            valueRate = (value - zoneStart) / zoneRange;

            return zoneRate + valueRate * baseRate;
        }
    }
}

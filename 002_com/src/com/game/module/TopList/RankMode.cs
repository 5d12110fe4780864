/*
 * Keeps the end of the open-server rank activity as an absolute Time.time, so CountdownTime falls
 * by itself and stops at 0. For example, a countdown of 3600 received at Time.time 100 stores
 * 3700.
 */
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.TopList
{
    public class RankMode : BaseMode<RankMode>
    {
        public readonly int UPDATE_OPEN_SERVER_ACTIVITY = 1;

        public bool IsShow;
        private float endTime;

        /// <summary>
        /// Seconds left of the open-server rank activity.
        /// </summary>
        public float CountdownTime
        {
            get { return Mathf.Max(0f, endTime - Time.time); }
        }

        public void SetOpenServerActivity(uint countdownTime, bool isShow)
        {
            endTime = Time.time + countdownTime;
            IsShow = isShow;
            DataUpdate(UPDATE_OPEN_SERVER_ACTIVITY);
        }
    }
}

/*
 * Holds client-side state for the lucky roulette. This state includes the roulette list, the
 * selected roulette, a queue of pending open results, and a per-roulette reward log capped at six
 * entries. Besides real wins, the log is padded with generated entries that use masked random
 * names. StartRandomLogInterval loads the random-name data, catches up on the entries owed since
 * the last fill, then re-arms UpdateRandomLog every interval until StopRandomLogInterval cancels
 * it. All log and timing members are keyed by currRouletteVO.id, so currRouletteVO must be set,
 * and its list present in rewardLogDic, before they are used.
 */
using Proto;
using System.Collections.Generic;
using com.game.consts;
using com.game.Public.Confirm;
using com.game.module.test;
using com.game.vo;
using PCustomDataType;
using com.game.module.login.rolecreate;
using System;
using UnityEngine;

namespace com.game.module.GiftLuckyRoulette
{
    public class GiftLuckyRouletteMode : BaseMode<GiftLuckyRouletteMode>
    {
        /// <summary>
        /// Message codes for DataUpdateWithParam; within this class only UPDATE_REWARD_LOG is sent.
        /// </summary>
        public const int INFO_LIST_UPDATE = 1001;
        public const int INFO_UPDATE = 1002;
        public const int ROULETTE_OPEN = 1003;
        public const int UPDATE_REWARD_LOG = 1004;
        public List<PLuckyRoulette> infoList = new List<PLuckyRoulette>();
        /// <summary>
        /// Set by GetNextReward to the result last taken off the front of rewardList.
        /// </summary>
        public GiftLuckyRouletteOpenMsg_29_36 currReward = null;
        public PLuckyRoulette currRouletteVO;
        public List<GiftLuckyRouletteOpenMsg_29_36> rewardList = new List<GiftLuckyRouletteOpenMsg_29_36>();
        public Dictionary<uint, List<RouletteRewardLogVO>> rewardLogDic = new Dictionary<uint, List<RouletteRewardLogVO>>();
        /// <summary>
        /// Time.realtimeSinceStartup of the last generated log batch, per roulette id, read and
        /// written through lastRandomLogTime.
        /// </summary>
        private Dictionary<uint, float> randomLogTimeDic = new Dictionary<uint, float>();
        /// <summary>
        /// Caps both the length of each log list and how many entries one catch-up may generate.
        /// </summary>
        public const int LOG_NUM_MAX = 6;
        /// <summary>
        /// Roulette type excluded from ShowTips; the reward view shows an extra label for it.
        /// </summary>
        public const int Linshi_LUNPAN = 4;

        /// <summary>
        /// 活动面板入口图标显示个数
        /// </summary>
        public int ActivityNum
        {
            get { return (infoList != null) ? (infoList.Count) : (0); }
        }

        public PLuckyRoulette GetRouletteVOByID(uint id)
        {
            foreach (var item in infoList)
            {
                if (item.id == id)
                    return item;
            }
            return null;
        }

        public GiftLuckyRouletteOpenMsg_29_36 GetNextReward()
        {
            if (rewardList.Count > 0)
            {
                currReward = rewardList[0];
                rewardList.RemoveAt(0);
                return currReward;
            }
            return null;
        }

        public int getRewardIndexById(PLuckyRoulette pvo, uint goodsid, uint num)
        {
            // Scans from the last index down to 0, so with duplicate pairs the highest matching
            // index wins; -1 when none match.
            for (int index = pvo.reward.Count; --index > -1; )
            {
                if (pvo.reward[index].key == goodsid && pvo.reward[index].val == num)
                    return index;
            }
            return -1;
        }

        /// <summary>转盘随机物品map key表示物品ID val表示物品数量</summary>
        public PKeyValue RandomReward()
        {
            if (currRouletteVO != null)
            {
                // Range with int bounds excludes the maximum, so each index from 0 to Count-1 is
                // equally likely.
                int rand = UnityEngine.Random.Range(0, currRouletteVO.reward.Count);
                return currRouletteVO.reward[rand];
            }
            return null;
        }

        public List<RouletteRewardLogVO> rewardLogList
        {
            get
            {
                // Throws if rewardLogDic holds no list for the current roulette id.
                return this.rewardLogDic[this.currRouletteVO.id];
            }
        }

        private float RandomLogInterval
        {
            get { return DifferentManager.instance.GiftLuckyRouletteRandomTime(); }
        }

        private float lastRandomLogTime
        {
            get
            {
                if (randomLogTimeDic.ContainsKey(this.currRouletteVO.id))
                {
                    return randomLogTimeDic[this.currRouletteVO.id];
                }
                // 0 means no entries generated yet for this roulette, which StartRandomLogInterval
                // treats as needing a full fill.
                return 0;
            }
            set
            {
                randomLogTimeDic[this.currRouletteVO.id] = value;
            }
        }

        public override bool ShowTips
        {
            get
            {
                if (infoList == null)
                    return false;
                foreach (var pvo in infoList)
                {
                    // Only roulettes with a positive count that are not of type Linshi_LUNPAN
                    // light the tip.
                    if (pvo.count > 0 && pvo.type != Linshi_LUNPAN)
                        return true;
                }
                return false;
            }
        }

        public void StartRandomLogInterval()
        {
            // Cancels any chain already running so a restart does not leave two timers feeding the
            // log.
            StopRandomLogInterval();
            RoleRandomNameMode.Instance.LoadRandomNameData(() =>
            {
                if (lastRandomLogTime == 0)
                {
                    AddRandomLog(LOG_NUM_MAX);
                }
                else
                {
                    // Whole intervals elapsed since the last batch. For example, 25 s since then
                    // with a 10 s interval gives 2 entries, capped at LOG_NUM_MAX below.
                    int randomNum = (int)((Time.realtimeSinceStartup - lastRandomLogTime) / RandomLogInterval);
                    if (randomNum > 0)
                    {
                        randomNum = Math.Min(randomNum, LOG_NUM_MAX);
                        AddRandomLog(randomNum);
                    }
                    else
                    {
                        // Nothing is owed, but listeners are still told to redraw the log.
                        DataUpdateWithParam(UPDATE_REWARD_LOG, null);
                    }
                }
                // Single-shot timer; UpdateRandomLog re-arms itself, forming the repeating chain.
                vp_Timer.In(RandomLogInterval, new vp_Timer.Callback(UpdateRandomLog), 1, null);
            });
        }

        private void UpdateRandomLog()
        {
            AddRandomLog();
            vp_Timer.In(RandomLogInterval, new vp_Timer.Callback(UpdateRandomLog), 1, null);
        }

        public void StopRandomLogInterval()
        {
            // Matches timers by the callback's method name, so this string must stay in step with
            // UpdateRandomLog.
            vp_Timer.CancelAll("UpdateRandomLog");
        }

        private void AddRandomLog(int num = 1)
        {
            for (int i = num; --i > -1; )
            {
                string randomName = RoleRandomNameMode.Instance.getRandomName(UnityEngine.Random.Range(1, 3));
                string xxx = string.Empty;
                // The bound is re-rolled on every pass, yet the first pass always runs and no
                // fourth pass can, so one to three " *" groups are added.
                for (int j = 0; j < UnityEngine.Random.Range(1, 4); j++)
                {
                    xxx += " *";
                }
                xxx += " ";
                // Keeps only the first and last characters of the name around the stars; for
                // example, "ABC" with two groups becomes "A * * C".
                string vPlayerName = randomName.Substring(0, 1) + xxx + randomName.Substring(randomName.Length - 1, 1);
                var rewardKV = RandomReward();
                AddLog(vPlayerName, rewardKV.key, rewardKV.val);
            }
            // Stamped after the batch so the next catch-up counts from now.
            lastRandomLogTime = Time.realtimeSinceStartup;
            DataUpdateWithParam(UPDATE_REWARD_LOG, null);
        }

        public void AddLog(string playerName, uint goodsID, uint num)
        {
            // Drops the oldest entries so the list holds at most LOG_NUM_MAX after the add. With 6
            // entries, 1 is removed, leaving 5, and the add brings it back to 6.
            if (rewardLogList.Count >= LOG_NUM_MAX)
            {
                rewardLogList.RemoveRange(0, rewardLogList.Count - LOG_NUM_MAX + 1);
            }
            RouletteRewardLogVO vo = new RouletteRewardLogVO();
            vo.playerName = playerName;
            vo.goodsID = goodsID;
            vo.num = num;
            rewardLogList.Add(vo);
        }
    }
}

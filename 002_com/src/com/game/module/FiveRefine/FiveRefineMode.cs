/*
 * Keeps the five-element refine state: fixed map ids, monster ids and model scales indexed by
 * element, the current energy, and the list of trial records. Setters and merges raise DataUpdate
 * codes so views redraw. Info and reward requests go out as module 8 commands 41 and 43. A sweep
 * result becomes a double-reward offer priced from the item total.
 */
using com.game;
using System;
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using Com.Game.Module.Copy;
using com.game.module.DailyReward;
using com.game.module.test;
using com.game.utils;
using com.net;
using Com.Game.Module.GuardShengZong;
using PCustomDataType;
using Proto;
using UnityEngine;
using System.IO;

namespace Com.Game.Module.FiveRefine
{
    public class FiveRefineMode : BaseMode<FiveRefineMode>
    {
        public const byte REWARD_FREE = 0;
        public const byte REWARD_DOUBLE = 1;

        public const byte MaxEnergy = 200;

        // 五行精炼地图：地区，地区，地区，地区，地区
        public uint[] RefineMapIds = { 93001, 93002, 93003, 93004, 93005 };
        // 五行怪物
        public uint[] RefineMonsterIds = { 930000, 930100, 930200, 930300, 930400 };
        // 五行大小
        public float[] RefineMonsterScales = { 105f, 120f, 100f, 120f, 120f };
        private int _curEnergy;
        /// <summary>
        /// 当前立可得
        /// </summary>
        public int CurEnergy
        {
            get { return _curEnergy; }
            // Every assignment raises UPDATE_ENERGY, even when the value is unchanged.
            set
            {
                _curEnergy = value;
                DataUpdate(UPDATE_ENERGY);
            }
        }

        /// <summary>
        /// This is null until the first UpdateRefineInfo call, which adopts the caller's list
        /// itself.
        /// </summary>
        public List<PTrialInfo> refineList { get; private set; }

        public PTrialInfo GetRefineInfo(uint mapId)
        {
            // A linear search by map id that returns null when the map is absent; refineList must
            // already be set.
            for (int i = 0; i < refineList.Count; i++)
            {
                if (refineList[i].mapid == mapId)
                {
                    return refineList[i];
                }
            }
            return null;
        }

        public void UpdateRefineInfo(List<PTrialInfo> infoList)
        {
            // The first call takes the list as it is. Later calls merge by mapid: they copy wave
            // and waveSum into the existing record and append records whose map id is new.
            // UPDATE_REFINE_INFO is raised in every case, even for a null list.
            if (null == refineList)
            {
                refineList = infoList;
            }
            else
            {
                if (null != infoList)
                {
                    foreach (PTrialInfo info in infoList)
                    {
                        bool isNewInfo = true;
                        foreach (PTrialInfo item in refineList)
                        {
                            if (info.mapid == item.mapid)
                            {
                                item.wave = info.wave;
                                item.waveSum = info.waveSum;
                                isNewInfo = false;
                                break;
                            }
                        }
                        if (isNewInfo)
                        {
                            refineList.Add(info);
                        }
                    }
                }
            }

            DataUpdate(UPDATE_REFINE_INFO);
        }

        /// <summary>
        /// 是否是五行精炼副本
        /// </summary>
        /// <param name="mapId"></param>
        /// <returns></returns>
        public bool IsFiveRefineMap(uint mapId)
        {
            for (int i = 0; i < RefineMapIds.Length; i++)
            {
                if (RefineMapIds[i] == mapId)
                {
                    return true;
                }
            }
            return false;
        }

        public void RequestRefineInfo()
        {
            MemoryStream stream = new MemoryStream();
            Module_8.write_8_41(stream);
            AppNet.gameNet.send(stream, 8, 41);
        }

        /// <summary>
        /// type is sent unchanged; REWARD_FREE and REWARD_DOUBLE are the values defined above.
        /// </summary>
        public void GetReward(byte type)
        {
            MemoryStream stream = new MemoryStream();
            Module_8.write_8_43(stream, type);
            AppNet.gameNet.send(stream, 8, 43);
        }

        public readonly int UPDATE_ENERGY = 1;
        public readonly int UPDATE_REFINE_INFO = 2;
        public readonly int UPDATE_SWEEP_INFO = 3;

        public DungeonMopUpMsg_8_15 SweepMsg;

        public void UpdateSweepDoubleReward(DungeonMopUpMsg_8_15 msg)
        {
            // Counts every unit of goods and extra reward, and collects the same pairs for the
            // alert.
            uint itemCnt = 0;
            List<PKeyValue> alertList = new List<PKeyValue>();

            foreach (PDungeonReward r in msg.reward)
            {
                foreach (PKeyValue data in r.goods)
                {
                    itemCnt += data.val;
                    alertList.Add(data);
                }
            }
            foreach (PKeyValue data in msg.extraReward)
            {
                itemCnt += data.val;
                alertList.Add(data);
            }

            // The total is divided as an integer and then clamped to 19..149. For example, 300
            // items cost 60, 50 items give 10 and rise to 19, and 1000 items give 200 and drop to
            // 149.
            uint needDiam = itemCnt / 5;

            needDiam = Math.Max(19, needDiam);
            needDiam = Math.Min(149, needDiam);

            // The first callback claims the double reward with type 2 and the second with type 1,
            // both for the swept map.
            Singleton<DailyDoubleAward>.Instance.OpenView(alertList, needDiam, delegate
            {
                Singleton<CopyControl>.Instance.GetDoubleReward(msg.mapid, 2);
            }, delegate
            {
                Singleton<CopyControl>.Instance.GetDoubleReward(msg.mapid, 1);
            });
        }
    }
}

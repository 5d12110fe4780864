/*
 * Holds the client's guild boss state and updates it from server messages. Boss info messages are
 * cached per sequence id and set the current boss, its map and the open flag. Rank and loop
 * updates replace their own fields. Each update then raises DataUpdate with its own code so views
 * can filter. The other methods read this state or static config: they recognise guild boss maps,
 * pick a trump choice per map, scale a monster's stats by the current loop, and read a rank's
 * currency reward.
 */
using System;
using System.Collections.Generic;
using Com.Game.Module.Trump;
using Proto;
using com.game.module.test;
using com.game.manager;
using com.game.data;
using com.game.vo;
using com.game.utils;

namespace Com.Game.Module.Guild.GuildBoss
{
    public class GuildBossMode : BaseMode<GuildBossMode>
    {
        /// <summary>
        /// Codes passed to DataUpdate. Listeners compare the type they receive against these, as
        /// GuildBossView does with UPDATE_BOSS_INFO.
        /// </summary>
        public readonly byte UPDATE_BOSS_INFO = 1;
        public readonly byte UPDATE_BOSS_RANK = 2;
        public readonly byte UPDATE_BOSS_REST_TIME = 3;

        public bool IsOpen = false;
        public byte bossSeq = 1;
        /// <summary>
        /// Map of the current boss, replaced from the boss config in UpdateBossInfo. GuildBossView
        /// compares it with each boss's map to decide which item to center.
        /// </summary>
        public uint MapId = 92001;
        public uint CenterMapId = 92002;
        public uint CurLoop = 1;

        public Dictionary<byte, GuildBossInfoMsg_31_27> bossInfos = new Dictionary<byte, GuildBossInfoMsg_31_27>();
        public GuildBossRankInfoMsg_31_28 bossRank;

        public GuildBossMode()
        { }

        public void UpdateBossInfo(GuildBossInfoMsg_31_27 message)
        {
            // A repeated seqId replaces the cached message, so each sequence keeps only its latest
            // info.
            if (bossInfos.ContainsKey(message.seqId))
                bossInfos[message.seqId] = message;
            else
                bossInfos.Add(message.seqId, message);

            bossSeq = message.seqId;
            MapId = (uint)BaseDataMgr.instance.GetDataById<SysGuildBossVo>(bossSeq).map;
            IsOpen = message.isOpen == 1;
            // Raised last so that listeners already read the new bossSeq, MapId and IsOpen.
            DataUpdate(UPDATE_BOSS_INFO);
        }

        public void UpdateBossRank(GuildBossRankInfoMsg_31_28 rank)
        {
            bossRank = rank;
            DataUpdate(UPDATE_BOSS_RANK);
        }

        public void UpdateRestTime(uint time, uint loop)
        {
            // CurLoop drives the stat scaling in MonsterAttrAdapt for monsters adapted after this
            // call.
            CurLoop = loop;
            DataUpdate(UPDATE_BOSS_REST_TIME);
        }

        public bool IsGuildBossMap(uint mapId)
        {
            return (mapId == 92001
                || mapId == 92002
                || mapId == 92003
                || mapId == 92004
                || mapId == 92005);
        }

        public TrumpChoiceType GetTrumpChoiceType(uint mapId)
        {
            if (mapId == 92001) return TrumpChoiceType.OnGuildBoss1;
            if (mapId == 92002) return TrumpChoiceType.OnGuildBoss2;
            if (mapId == 92003) return TrumpChoiceType.OnGuildBoss3;
            if (mapId == 92004) return TrumpChoiceType.OnGuildBoss4;
            return TrumpChoiceType.OnGuildBoss5;
        }
        public MonsterVo MonsterAttrAdapt(MonsterVo enemyVo)
        {
            // Loops 0 and 1 leave the stats untouched; otherwise the same object is modified in
            // place and then returned.
            if (CurLoop > 1)
            {
                float total = 10000;
                // The scale is in ten-thousandths: 500 per loop beyond the first, capped at 30000,
                // which is reached at loop 41. At loop 3 radio is 11000, so an Att of 200 becomes
                // 200 / 10000 * 11000 = 220, truncated back to an integer.
                uint radio = 10000 + (CurLoop - 1) * 500;
                radio = Math.Min(radio, 30000);
                enemyVo.Att = (uint)((float)enemyVo.Att / total * radio);
                enemyVo.Def = (uint)((float)enemyVo.Def / total * radio);
                enemyVo.AttGold = (uint)((float)enemyVo.AttGold / total * radio);
                enemyVo.AttWood = (uint)((float)enemyVo.AttWood / total * radio);
                enemyVo.AttWater = (uint)((float)enemyVo.AttWater / total * radio);
                enemyVo.AttFire = (uint)((float)enemyVo.AttFire / total * radio);
                enemyVo.AttEarth = (uint)((float)enemyVo.AttEarth / total * radio);
                enemyVo.DefGold = (uint)((float)enemyVo.DefGold / total * radio);
                enemyVo.DefWood = (uint)((float)enemyVo.DefWood / total * radio);
                enemyVo.DefWater = (uint)((float)enemyVo.DefWater / total * radio);
                enemyVo.DefFire = (uint)((float)enemyVo.DefFire / total * radio);
                enemyVo.DefEarth = (uint)((float)enemyVo.DefEarth / total * radio);
                enemyVo.Hit = (uint)((float)enemyVo.Hit / total * radio);
                enemyVo.Dodge = (int)((float)enemyVo.Dodge / total * radio);
                enemyVo.Crit = (uint)((float)enemyVo.Crit / total * radio);
                enemyVo.Flex = (uint)((float)enemyVo.Flex / total * radio);
                enemyVo.HurtRe = (uint)((float)enemyVo.HurtRe / total * radio);
            }
            return enemyVo;
        }

        /// <summary>
        /// 伤害排行取货币奖励
        /// </summary>
        public int GetRankReward(int bossType, uint rank)
        {
            var rewardVo = BaseDataMgr.instance.GetDataById<SysGuildBossRewardVo>(rank);
            if (rewardVo == null) return 0;
            string str = string.Empty;
            // bossType 1 to 5 picks the gold, wood, water, fire or earth column; any other type
            // leaves str empty.
            if (bossType == 1)
                str = rewardVo.gold_reward;
            else if (bossType == 2)
                str = rewardVo.wood_reward;
            else if (bossType == 3)
                str = rewardVo.water_reward;
            else if (bossType == 4)
                str = rewardVo.fire_reward;
            else if (bossType == 5)
                str = rewardVo.earth_reward;
            // Only the second parsed number is used as the amount. With fewer than two numbers, or
            // with no config row for the rank, the reward is 0.
            int[] arr = StringUtils.GetArrayStringToInt(str);
            if (arr.Length > 1)
                return arr[1];
            return 0;
        }
    }
}

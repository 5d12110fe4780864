/*
 * Turns a server dungeon reward message into an AwardVo by combining it with the static reward
 * config for the dungeon. UpdateAwardData replaces the held AwardVo on each call, which the award
 * property then exposes. clear sets it to null, so award reads null until the next update.
 * getReward writes message 8/24 into a fresh stream and sends it.
 */
using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.fight.arpg;
using com.game.utils;
using com.game.vo;
using com.game.module.test;
using com.u3d.bases.debug;
using Proto;
using PCustomDataType;

namespace Com.Game.Module.Copy
{
    public class AwardMode : BaseMode<AwardMode>
    {
        public bool isTestMode;
        private AwardVo _award = new AwardVo();
        public AwardVo award
        {
            get { return _award; }
        }

        public void getReward()
        {
            MemoryStream stream = new MemoryStream();
            // The stream starts empty, so the 8/24 payload is whatever this writer puts in.
            Module_8.write_8_24(stream);
            AppNet.gameNet.send(stream, 8, 24);
        }

        public void UpdateAwardData(DungeonRewardMsg_8_5 recDungeonReward, bool _isTestMode = false)
        {
            // A fresh object is built so that firstRewardList does not carry entries over from an
            // earlier result.
            _award = new AwardVo();
            isTestMode = _isTestMode;
            this._award.grade = recDungeonReward.grade;
            this._award.time = recDungeonReward.time;
            this._award.cardList = recDungeonReward.drawGoods;
            this._award.isFirstPass = recDungeonReward.isFirstFinish == 1 ? true : false;
            // A count other than five is only logged, and processing goes on with the list as
            // received.
            if (recDungeonReward.drawGoods.Count != 5)
                Log.error(this, "服务器副本抽牌数据错误：" + recDungeonReward.drawGoods.Count);
            List<PDrawReward> drawGoods = new List<PDrawReward>();
            int soul = 0;
            for (int i = 0; i < recDungeonReward.dropGoods.Count; i++)
            {
                PDrawReward drawReward = recDungeonReward.dropGoods[i];
                // Entries with this goods id are left out of dropList, and their counts are added
                // to gold instead.
                if (drawReward.goodsId == 900002u)
                {
                    soul += (int)drawReward.num;
                    continue;
                }
                drawGoods.Add(drawReward);
            }
            this._award.dropList = drawGoods;

            // Test mode always reads the config of dungeon 90001 instead of the player's current
            // map.
            uint copyId = isTestMode ? 90001u : MeVo.instance.mapId;
            this._award.copyId = copyId;
            SysDungeonRewardVo rewardVo = BaseDataMgr.instance.GetSysDungeonReward(copyId);
            this._award.exp = rewardVo.role_exp;
            this._award.gold = rewardVo.gold_reward + soul;
            this._award.trump_exp = rewardVo.trump_exp;
            TrapSpawnMgr.instance.stop();
            _award.canDraw = rewardVo.is_draw == 0 ? false : true;
            // For example, grade 2 with extraTimes 1 gives three draws.
            if (_award.canDraw)
                _award.canDrawCount = _award.grade + (int)recDungeonReward.extraTimes;
            else
                _award.canDrawCount = 0;
            //判断是不是第1次通关
            if (_award.isFirstPass)
            {
                //奖励
                int [] itemidAndNum = StringUtils.GetArrayStringToInt(rewardVo.first_goods);
                // first_goods must hold alternating id and count values, so [101,2,205,1] yields
                // two entries.
                for (int i = 0; i < itemidAndNum.Length; i += 2)
                {
                    PDrawReward data = new PDrawReward();
                    data.goodsId = (uint)itemidAndNum[i];
                    data.num = (byte)itemidAndNum[i + 1];
                    this._award.firstRewardList.Add(data);
                }
            }
            //判断是第一次3星通关
            if (Singleton<CopyPointMode>.Instance.GetStarNum(copyId) < 3 && _award.grade == 3)
            {
                this._award.isFirstThreeStarPass = true;
                this._award.soul = rewardVo.first_soul;
            }
            else
            {
                this._award.isFirstThreeStarPass = false;
                this._award.soul = 0;
            }
        }

        public void clear()
        {
            // After this, award returns null until UpdateAwardData runs again.
            this._award = null;
        }
    }
    public class AwardVo
    {
        public uint copyId;
        public byte grade;
        public uint time;
        public int exp;
        public int trump_exp;
        public int gold;
        public int soul;
        public bool canDraw;
        public int canDrawCount;
        public List<PDrawReward> cardList;
        public List<PDrawReward> dropList;
        public bool isFirstPass;
        public bool isFirstThreeStarPass;
        /// <summary>
        /// This list is initialised here because UpdateAwardData only appends to it.
        /// </summary>
        public List<PDrawReward> firstRewardList = new List<PDrawReward>();
    }
}

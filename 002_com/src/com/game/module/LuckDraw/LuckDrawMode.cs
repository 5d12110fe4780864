/*
 * Client-side state of the lucky draw: sends the module 33 requests and keeps what LuckDrawControl
 * passes back. SetInfo, SetHunXiaInfo and SetRank each store a reply and raise DataUpdate with
 * their own code, so views listening on the mode redraw. Free-draw cooldowns are stored as
 * absolute Time.time deadlines and counted down locally by GoldFreeCd and DiamFreeCd until the
 * next 33_1 reply resets them.
 */
using System.Collections.Generic;
using System.IO;
using com.game;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using Com.Game.Module.Role;
using PCustomDataType;
using Proto;
using UnityEngine;

namespace Com.Game.Module.LuckDraw
{
    public class LuckDrawMode : BaseMode<LuckDrawMode>
    {
        public readonly int UPDATE_INFO = 1;
        public readonly int UPDATE_TODAYID = 2;
        public readonly int UPDATE_ZHENBAOQUAN = 3;
        public readonly int UPDATE_RANK = 4;

        private const uint ZhenBaoQuanId = 610255;

        public ChoujiangInfoMsg_33_1 data = new ChoujiangInfoMsg_33_1();
        /// <summary>
        /// Null until the first 33_3 reply arrives; BuyHunXia does nothing while it is null,
        /// because the purchase request needs its todayId.
        /// </summary>
        public ChoujiangSoulChestInfoMsg_33_3 HunXiaInfo;
        public LuckDrawTypeEnum LuckDrawType;
        public List<PDrawRank> RankList = new List<PDrawRank>();
        public uint Time_End;
        public uint Wing_Id;
        public string Player_Name = string.Empty;
        public uint Consume_Money;
        private bool hasInfo;
        /// <summary>
        /// The Time.time at which each free draw comes off cooldown. For example, a goldFreeCd of
        /// 60 received at Time.time 100 gives 160, so GoldFreeCd reads 30 at 130 and is clamped to
        /// 0 from 160 on.
        /// </summary>
        private float goldFreeEnd;
        private float diamFreeEnd;

        public float GoldFreeCd
        {
            get { return Mathf.Max(0f, goldFreeEnd - Time.time); }
        }

        public float DiamFreeCd
        {
            get { return Mathf.Max(0f, diamFreeEnd - Time.time); }
        }

        public string GlodNeedsForTheth
        {
            get { return GetPrice(3303u); }
        }

        public string DiamondNeedsForTenth
        {
            get { return GetPrice(3301u); }
        }

        public int Myzhenbaoquan
        {
            get { return Singleton<GoodsMode>.Instance.getGoodsCountInBag(ZhenBaoQuanId); }
        }

        public override bool ShowTips
        {
            // False until a 33_1 reply has arrived. After that, true when a gold free draw is left
            // and off cooldown, or when the diamond free draw is off cooldown; the diamond side
            // checks its cooldown alone.
            get { return hasInfo && ((data.goldFreeTimes > 0 && GoldFreeCd <= 0) || DiamFreeCd <= 0); }
        }

        private static string GetPrice(uint id)
        {
            // Takes the first comma-separated entry of the price row's diam field and returns it
            // as text.
            return StringUtils.GetValueListFromString(BaseDataMgr.instance.GetSysPriceVos(id).diam, ',')[0];
        }

        public void StartTips()
        {
            MemoryStream msdata = new MemoryStream();
            Module_33.write_33_1(msdata);
            AppNet.gameNet.send(msdata, 33, 1);
        }

        public void LuckDraw(LuckDrawTypeEnum type)
        {
            // The type is remembered before sending, since the 33_2 reply carries only a code and
            // the reward.
            LuckDrawType = type;
            MemoryStream msdata = new MemoryStream();
            Module_33.write_33_2(msdata, (byte)type);
            AppNet.gameNet.send(msdata, 33, 2);
        }

        public void GetHunxiaInfo()
        {
            MemoryStream msdata = new MemoryStream();
            Module_33.write_33_3(msdata);
            AppNet.gameNet.send(msdata, 33, 3);
        }

        public void BuyHunXia()
        {
            if (HunXiaInfo == null)
            {
                return;
            }
            LuckDrawType = LuckDrawTypeEnum.HunXia;
            MemoryStream msdata = new MemoryStream();
            Module_33.write_33_4(msdata, HunXiaInfo.todayId);
            AppNet.gameNet.send(msdata, 33, 4);
        }

        public void SendGetLuckDrawRank()
        {
            MemoryStream msdata = new MemoryStream();
            Module_33.write_33_5(msdata);
            AppNet.gameNet.send(msdata, 33, 5);
        }

        public void SetInfo(ChoujiangInfoMsg_33_1 msg)
        {
            data = msg;
            hasInfo = true;
            goldFreeEnd = Time.time + msg.goldFreeCd;
            diamFreeEnd = Time.time + msg.diamFreeCd;
            DataUpdate(UPDATE_INFO);
        }

        public void SetHunXiaInfo(ChoujiangSoulChestInfoMsg_33_3 msg)
        {
            HunXiaInfo = msg;
            DataUpdate(UPDATE_TODAYID);
        }

        public void SetRank(ChoujiangRankMsg_33_5 msg)
        {
            RankList = msg.rankList;
            Time_End = msg.sec;
            Wing_Id = msg.wing;
            Player_Name = msg.oldFirst;
            Consume_Money = msg.diam;
            DataUpdate(UPDATE_RANK);
        }
    }
}

/*
 * Holds the client-side state of the territory feature and notifies listeners through DataUpdate
 * with one of five codes. Code 1 is territory info or state, 2 the refine countdown, 3 the
 * attackable-player list, 4 the defense log and 5 the attack log. Message handlers store or merge
 * server replies into the public fields. updateLeftTime drives a one-second countdown that ends by
 * setting state 2, which is also the state ShowTips reports. Logs are kept page by page, with
 * later pages appended to page 1.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using Proto;
using System;
using System.Collections.Generic;

namespace Assets.Scripts.com.game.module.ZiFu
{
    class ZiFuMode : BaseMode<ZiFuMode>
    {
        public readonly int UPDATE_CODE_1 = 1;
        public readonly int UPDATE_CODE_2 = 2;
        public readonly int UPDATE_CODE_3 = 3;
        public readonly int UPDATE_CODE_4 = 4;
        public readonly int UPDATE_CODE_5 = 5;

        #region params
        public byte ZiFuCommonHoleCount;//可展开的普通洞数
        public byte ZiFuDiamHoleCount;//可展开的钻石洞数
        public uint refineLeftTime;//粹炼剩余时间，单位s
        #endregion

        #region message info

        public ZifuInfoMsg_60_1 zifuInfo = new ZifuInfoMsg_60_1();
        public ZifuAttackListMsg_60_8 zifuAttackInfo = new ZifuAttackListMsg_60_8();

        public ZifuLogInfoMsg_60_12 zifuDefenseLog = new ZifuLogInfoMsg_60_12();
        public ZifuLogInfoMsg_60_12 zifuAttackLog = new ZifuLogInfoMsg_60_12();

        public global::com.game.vo.PlayerVo enemyPlayerVo;
        #endregion

        public int buyAtkNumMax;//购买攻打次数最大值
        public List<PCustomDataType.PKeyValue> ziFuAttackAwards = new List<PCustomDataType.PKeyValue>();
        public bool showDefenseTips;



        public override bool ShowTips
        {
            get
            {
                // True only while zifuInfo.state is 2, the state runLeftTime sets when the
                // countdown ends.
                if (zifuInfo != null && zifuInfo.state == 2)
                {
                    return true;
                }

                return false;
            }
        }


        public void InitConfig() {
            // Counts unlock configuration entries by type: type 1 adds to the common count, type 2
            // to the diamond count, and any other type is skipped. The counts are reset first, so
            // a second call does not double them.
            var dic = BaseDataMgr.instance.GetDicByType<SysZifuUnlockVo>();
            ZiFuCommonHoleCount = 0;
            ZiFuDiamHoleCount = 0;
            foreach (var obj in dic.Values)
            {
                var vo = obj as SysZifuUnlockVo;
                if (vo.type == 1) ZiFuCommonHoleCount++;
                else if (vo.type == 2) ZiFuDiamHoleCount++;
            }
        }

        #region data update

        //初始化完成，或者状态修改。进入红钻修炼状态
        public void updateZiFuInfo(ZifuInfoMsg_60_1 data) 
        {
            this.zifuInfo = data;
            DataUpdate(UPDATE_CODE_1);
        }

        //修改状态
        public void updateZiFuInfo(ZifuStateMsg_60_2 data)
        {
            zifuInfo.state = data.state;
            // updateLeftTime posts code 2 itself, so this handler sends code 2 and then code 1.
            updateLeftTime(data.remainTime);
            DataUpdate(UPDATE_CODE_1);
        }

        public void startRefineBack(ZifuRefineMsg_60_3 message)
        {
            zifuInfo.state = message.state;
            zifuInfo.refineNum = message.refineNum;
            zifuInfo.refreshCost = message.refreshCost;
            updateLeftTime(message.remainTime);
            DataUpdate(UPDATE_CODE_1);
        }

        public void finishRefineBack(ZifuFinishRefineMsg_60_4 message)
        {
            zifuInfo.state = message.state;
            DataUpdate(UPDATE_CODE_1);
        }

        /// <summary>
        /// 红钻修炼洞口展开成功
        /// </summary>
        /// <param name="posList"></param>
        public void addZifuHole(List<PCustomDataType.PZifuPos> posList)
        {
            // Appends the new positions to the existing list, whereas refreshFinish replaces the
            // list.
            zifuInfo.posList.AddRange(posList);
            DataUpdate(UPDATE_CODE_1);
        }

        /// <summary>
        /// 红钻洞口刷新成功
        /// </summary>
        /// <param name="data"></param>
        public void refreshFinish(ZifuRefreshPosMsg_60_6 data) 
        {
            zifuInfo.posList = data.posList;
            zifuInfo.refreshCost = data.refreshCost;
            DataUpdate(UPDATE_CODE_1);
        }

        public void updateLeftTime(uint time)
        {
            refineLeftTime = time;
            // A zero time starts no timer; a timer still running from before then finds
            // refineLeftTime at 0 and does nothing.
            if (refineLeftTime > 0)
            {
                // Cancels any running countdown before scheduling, so repeated updates do not
                // stack ticks; the repeat count is the remaining seconds, at a 1-second interval.
                vp_Timer.CancelAll("runLeftTime");
                vp_Timer.In(1f, runLeftTime, (Int32)refineLeftTime, 1, null);
            }
            DataUpdate(UPDATE_CODE_2);
        }

        /// <summary>
        /// 红钻修炼运行剩余时间
        /// </summary>
        private void runLeftTime()
        {
            if (refineLeftTime > 0)
            {
                // Example: starting at 3, ticks post code 2 at 2, 1 and 0, and the last tick also
                // cancels the timer, sets state 2 and posts code 1.
                refineLeftTime--;
                DataUpdate(UPDATE_CODE_2);
                if (refineLeftTime <= 0)
                {
                    vp_Timer.CancelAll("runLeftTime");
                    zifuInfo.state = 2;
                    DataUpdate(UPDATE_CODE_1);
                }
            }
        }

        #endregion

        #region data update
        /// <summary>
        /// 更新可领地信息
        /// </summary>
        /// <param name="message"></param>
        internal void updateAttackListInfo(ZifuAttackListMsg_60_8 message)
        {
            this.zifuAttackInfo = message;
            DataUpdate(UPDATE_CODE_3);
        }
        /// <summary>
        /// 刷新可领地玩家
        /// </summary>
        /// <param name="message"></param>
        internal void updateAttackList(ZifuRefreshAttackListMsg_60_9 message)
        {
            zifuAttackInfo.list = message.list;
            DataUpdate(UPDATE_CODE_3);
        }

        public void updateZifuLog(ZifuLogInfoMsg_60_12 message)
        {
            // Type 2 is the attack log; every other type goes to the defense log.
            if (message.type == 2)
            {
                // Page 1 replaces the stored log, and only the next page in sequence is appended
                // and advances page and pageSum. Any other page, such as a repeat of the current
                // one, is dropped, but the update code is still posted. Example: while holding
                // page 2, page 3 is appended and a second page 2 is ignored.
                if (message.page == 1)
                {
                    zifuAttackLog = message;
                }
                else if(message.page == zifuAttackLog.page+1)
                {
                    zifuAttackLog.info.AddRange(message.info);
                    zifuAttackLog.page = message.page;
                    zifuAttackLog.pageSum = message.pageSum;
                }
                DataUpdate(UPDATE_CODE_5);
            }
            else
            {
                if (message.page == 1)
                {
                    zifuDefenseLog = message;
                }
                else if(message.page == zifuDefenseLog.page+1)
                {
                    zifuDefenseLog.info.AddRange(message.info);
                    zifuDefenseLog.page = message.page;
                    zifuDefenseLog.pageSum = message.pageSum;
                }
                DataUpdate(UPDATE_CODE_4);
            }
        }

        internal void updateAttackAwards(List<PCustomDataType.PKeyValue> list)
        {
            // Stores the list without posting an update code.
            ziFuAttackAwards = list;
        }


        

        public void createEnemyVo(ZifuAttackMsg_60_10  msg)
        {
            // Hands the building of the opponent's player data to ZiFuFightHelpClass.
            enemyPlayerVo = ZiFuFightHelpClass.Instance.createEnemyVo(msg);
        }
        #endregion
    }
}

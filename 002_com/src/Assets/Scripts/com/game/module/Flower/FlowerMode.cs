/*
 * Keeps the flower module's client-side state as server messages arrive. Each update method stores
 * its payload and raises DataUpdate with a code from 1 to 11, and views compare that code against
 * the UPDATE_CODE fields to decide what to refresh. Log pages are accumulated per log type in a
 * dictionary. The current logType selects which list GetFlowerLogList returns. It also offers
 * lookups into item config, keyed by flower type, for names, charm values and prices.
 */
using com.game.data;
using com.game.module.test;
using com.game.Public.Message;
using com.game.manager;
using Proto;
using System.Collections.Generic;
using PCustomDataType;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Flower
{
    class FlowerMode:BaseMode<FlowerMode>
    {
        /// <summary>
        /// Maps each flower type to its item config id. getSysFlowerByType indexes this directly,
        /// so a type missing here throws.
        /// </summary>
        public static Dictionary<FlowerType, uint> FlowerDic = new Dictionary<FlowerType, uint> 
        {
            { FlowerType.one,100060},
            { FlowerType.two,100061},
            { FlowerType.three,100062},
        };

        /// <summary>
        /// Listeners compare these codes to the code passed to DataUpdate. Each number matches one
        /// update method below.
        /// </summary>
        public readonly int UPDATE_CODE_1 = 1;
        public readonly int UPDATE_CODE_2 = 2;
        public readonly int UPDATE_CODE_3 = 3;
        public readonly int UPDATE_CODE_4 = 4;
        public readonly int UPDATE_CODE_5 = 5;
        public readonly int UPDATE_CODE_6 = 6;
        public readonly int UPDATE_CODE_7 = 7;
        public readonly int UPDATE_CODE_8 = 8;
        public readonly int UPDATE_CODE_9 = 9;
        public readonly int UPDATE_CODE_10 = 10;
        public readonly int UPDATE_CODE_11 = 11;

        /// <summary>
        /// Set from each log message. FlowerLogView stops requesting pages once page reaches it.
        /// </summary>
        public byte totalPage;
        public bool isShowLogRed = false;
        public List<PFlowerLog> listFlowerLog;
        public List<Proto.FlowerEffectMsg_52_9> FlowerEffectList = new List<Proto.FlowerEffectMsg_52_9>();

        public override bool ShowTips
        {
            get { return base.ShowTips; }
            set { base.ShowTips = value; }
        }

        public bool ShowMainViewTips
        {
            // True whenever at least one flower message is unread.
            get { return UnReadFlowerMsgCount == 0 ? false : true; }
        }

        public uint MyFlowerCount
        {
            get;
            private set;
        }


        public uint MyCharm
        {
            get;
            private set;
        }

        public uint UnReadFlowerMsgCount
        {
            get;
            private set;
        }

        public FlowerRoleFlowerInfoMsg_52_4 TargetFlowerInfo
        {
            get;
            private set;
        }

        public FlowerReadMsg_52_6 ReceiveFlowerMsg
        {
            get;
            private set;
        }

        public FlowerSelfHistoryMsg_52_7 SelfFlowerHistory
        {
            get;
            private set;
        }

        public FlowerGlobalHistoryMsg_52_8 GlobalFlowerHistory
        {
            get;
            private set;
        }



        /// <summary>
        /// The log type and page whose data the log view shows. FlowerLogView sets both when a tab
        /// changes and advances page when paging.
        /// </summary>
        public byte logType = 1;
        public byte page = 1;
        private Dictionary<byte, List<PFlowerLog>> dictFlowerLog = new Dictionary<byte, List<PFlowerLog>>();

        // 接收鲜花总数
        public void UpdateMyFlower(FlowerRecvCountMsg_52_1 data)
        {
            this.MyFlowerCount = data.count;
            DataUpdate(UPDATE_CODE_1);
        }


        // 魅力值
        public void UpdateMyCharm(FlowerCharmMsg_52_2 data)
        {
            this.MyCharm = data.charm;
            DataUpdate(UPDATE_CODE_2);
        }

        public void FlowerPresentSuccsed()
        {
            DataUpdate(UPDATE_CODE_3);
        }

        public void UpdateTargetFlowerInfo(FlowerRoleFlowerInfoMsg_52_4 data)
        {
            this.TargetFlowerInfo = data;
            DataUpdate(UPDATE_CODE_4);
        }

        public void UpdateUnReadFlowerMsgCount(FlowerRecvMsgNumMsg_52_5 data)
        {
            this.UnReadFlowerMsgCount = data.num;
            DataUpdate(UPDATE_CODE_5);
        }

        public void UpdateReceiveFlowerInfo(FlowerReadMsg_52_6 data)
        {
            this.ReceiveFlowerMsg = data;
            DataUpdate(UPDATE_CODE_6);
        }

        public void UpdateSelfHistory(FlowerSelfHistoryMsg_52_7 data)
        {
            this.SelfFlowerHistory = data;
            DataUpdate(UPDATE_CODE_7);
        }

        public void UpdateGlobalHistory(FlowerGlobalHistoryMsg_52_8 data)
        {
            this.GlobalFlowerHistory = data;
            DataUpdate(UPDATE_CODE_8);
        }

        public void UpdateFlowerEffectData(FlowerEffectMsg_52_9 msg)
        {
            if (this.FlowerEffectList == null)
            {
                this.FlowerEffectList = new List<FlowerEffectMsg_52_9>();
            }

            // A message whose effectId is already queued is ignored, and no update is raised for
            // it.
            foreach (var item in this.FlowerEffectList)
            {
                if (msg.effectId == item.effectId)
                {
                    return;
                }
            }

            this.FlowerEffectList.Add(msg);
            DataUpdate(UPDATE_CODE_9);
        }

        public void CatchFlowerSuccsed()
        {
            DataUpdate(UPDATE_CODE_10);
        }

        public int getFlowerCharmValue(uint flowerId, bool isTarget = true)
        {
            if (isTarget)
            {
                // The item's "other" config field is parsed as the charm value. A non-numeric
                // value makes int.Parse throw.
                return int.Parse(BaseDataMgr.instance.GetDataById<SysItemVo>(flowerId).other);
            }
            else
            {
                // The non-target value is halved with integer division. For example, "99" gives
                // 49.
                return int.Parse(BaseDataMgr.instance.GetDataById<SysItemVo>(flowerId).other) / 2;
            }
        }

        public SysItemVo getSysFlowerByType(FlowerType type)
        {
            return BaseDataMgr.instance.GetDataById<SysItemVo>(FlowerDic[type]);
        }

        public uint getFlowerPrice(FlowerType type)
        {
            switch(type)
            {
                // Any type outside the three listed gets the highest price, 999.
                case FlowerType.one: return 9;
                case FlowerType.two: return 99;
                case FlowerType.three: return 999;
                default: return 999;
            }
        }

        public void GetFlowerLogList(FlowerFlowerLogMsg_52_11 msg)
        {
            listFlowerLog = msg.list;
            totalPage = msg.totalPage;
            // The current type follows the latest message, so GetFlowerLogList() returns the list
            // this message just filled.
            logType = msg.type;

            // The first page for a type stores the message's list object itself. Later pages for
            // that type are appended to it, so the list grows page by page until
            // ClearDictFlowerLog.
            if (!dictFlowerLog.ContainsKey(msg.type))
            {
                dictFlowerLog.Add(msg.type, msg.list);
            }
            else
            {
                foreach (var item in msg.list)
                {
                    dictFlowerLog[msg.type].Add(item);
                }
            }

            DataUpdate(UPDATE_CODE_11);
        }

        public List<PFlowerLog> GetFlowerLogList()
        {
            // Throws KeyNotFoundException if no page for logType has arrived since the last clear.
            // Callers read it after update code 11.
            return dictFlowerLog[logType];
        }

        public void ClearDictFlowerLog()
        {
            // This drops the logs of every type, not only the current one.
            dictFlowerLog.Clear();
        }
    }
}

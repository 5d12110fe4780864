/*
 * Keeps the client's red packet state and tells listeners which part changed. Each public Update
 * method stores or merges one server message and then calls DataUpdate with its own code, which
 * views subscribed to dataUpdated filter on. The sent, received and lucky lists arrive in pages:
 * page 1 replaces the stored message, only the next page in order is appended, and any other page
 * is dropped without notice. RobOver applies a grab result to the detail packet, the received and
 * sent lists and the tips list, and each changed part gets its own update code.
 */
using com.game.manager;
using com.game.vo;
using Proto;
using PCustomDataType;
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;


namespace Assets.Scripts.com.game.module.RedPacket
{
    class RedPacketMode : BaseMode<RedPacketMode>
    {
        /// <summary>
        /// These codes are passed to DataUpdate: 0 money, 1 own info, 3 tips list, 4 details, 5
        /// bless words, 6 lucky list, 7 sent list, 8 received list. They are readonly instance
        /// fields, so listeners compare them through the singleton instance, as RedPacketRobView
        /// does with UPDATE_CODE_5.
        /// </summary>
        public readonly int UPDATE_CODE_0 = 0;
        public readonly int UPDATE_CODE_1 = 1;
        public readonly int UPDATE_CODE_3 = 3;
        public readonly int UPDATE_CODE_4 = 4;
        public readonly int UPDATE_CODE_5 = 5;
        public readonly int UPDATE_CODE_6 = 6;
        public readonly int UPDATE_CODE_7 = 7;
        public readonly int UPDATE_CODE_8 = 8;

        #region data
        public uint RedPacketMoney { get; private set; }
        /// <summary>
        /// These start as new instances rather than null, so the lookups and RobOver have an object
        /// to read before the first message arrives.
        /// </summary>
        public Proto.RedPacketInfoMsg_54_1 MyRedPacketInfo = new RedPacketInfoMsg_54_1();
        public Proto.RedPacketSendInfoMsg_54_7 SendMsg = new RedPacketSendInfoMsg_54_7();
        public Proto.RedPacketRecvInfoMsg_54_8 RecvMsg = new RedPacketRecvInfoMsg_54_8();
        /// <summary>
        /// Left null until the first UpdateEveryOneLucky call stores a message.
        /// </summary>
        public Proto.RedPacketShowRoleLuckMsg_54_6 EveryOneLuckyData;
        /// <summary>
        /// Keyed by packet id and filled both from detail messages and from bless word messages; a
        /// later entry for the same id overwrites the earlier one.
        /// </summary>
        public Dictionary<uint, string> BlessWordsDic = new Dictionary<uint, string>();
        /// <summary>
        /// The packet whose details were last received; RobOver edits its state and amount in
        /// place.
        /// </summary>
        public PRecvRedPacket recvRedPacket = new PRecvRedPacket();
        /// <summary>
        /// Ids of the packets shown as tips; ShowMainViewTips is true while this list holds any id.
        /// </summary>
        public List<uint> RedPacketTipsIdList = new List<uint>();

        public override bool ShowTips
        {
            get
            {
                return base.ShowTips;
            }
            set
            {
                base.ShowTips = value;
            }
        }

        public bool ShowMainViewTips
        {
            get
            {
                return RedPacketTipsIdList.Count > 0;
            }
        }
        #endregion

        #region Function
        public void UpdateRedPacketMoney(uint num)
        {
            RedPacketMoney = num;
            DataUpdate(UPDATE_CODE_0);
        }
        public void UpdateMyRedPacketInfo(Proto.RedPacketInfoMsg_54_1 data)
        {
            this.MyRedPacketInfo = data;
            DataUpdate(UPDATE_CODE_1);
        }
        public void UpdateRedPakectTipsList(List<uint> list)
        {
            // The caller's list itself is stored, so later removals here also change that same
            // list object.
            this.RedPacketTipsIdList = list;
            DataUpdate(UPDATE_CODE_3);
        }
        public void UpdateRedPacketDetails(Proto.RedPacketPacketInfoMsg_54_4 data)
        {
            this.recvRedPacket = data.packet;
            // Only a packet still in SELECT state, the state the rob view treats as still
            // grabbable, keeps its tip; any other state removes it.
            if (data.packet.recvState != (byte)RecvState.SELECT)
                RemoveRedPacketTipsData(data.packet.packetId);
            updateBlessWordsDic(data.packet.packetId, data.blessWords);
            DataUpdate(UPDATE_CODE_4);
        }
        public void UpdateBlessWords(Proto.RedPacketBlessWordsMsg_54_5 data)
        {
            updateBlessWordsDic(data.packetId, data.blessWords);
            DataUpdate(UPDATE_CODE_5);
        }
        public void UpdateEveryOneLucky(Proto.RedPacketShowRoleLuckMsg_54_6 msg)
        {
            // Example: if page 2 of packet 7 is held, page 1 of any packet or any page of packet 9
            // replaces it; page 3 of packet 7 is merged in; page 5 or a repeated page 2 returns
            // early, with no update fired.
            if (msg.page == 1 || msg.packetId != EveryOneLuckyData.packetId)
            {
                EveryOneLuckyData = msg;
            }
            else
            {
                if (EveryOneLuckyData.page + 1 != msg.page)
                    return;

                EveryOneLuckyData.page = msg.page;
                EveryOneLuckyData.totalPage = msg.totalPage;
                EveryOneLuckyData.bestId = msg.bestId;
                EveryOneLuckyData.recvNum = msg.recvNum;
                EveryOneLuckyData.totalNum = msg.totalNum;
                // Entries are appended, so the list holds every page received so far and is not
                // only the latest one.
                EveryOneLuckyData.list.AddRange(msg.list);
            }
            DataUpdate(UPDATE_CODE_6);
        }
        /// <summary>
        /// Adds the key or overwrites its existing value, so repeated messages for one packet never
        /// throw on a duplicate key.
        /// </summary>
        void updateBlessWordsDic(uint key, string value)
        {
            if (BlessWordsDic.ContainsKey(key))
            {
                BlessWordsDic[key] = value;
            }
            else
            {
                BlessWordsDic.Add(key, value);
            }
        }
        public void UpdateSendRedPacketList(Proto.RedPacketSendInfoMsg_54_7 msg)
        {
            // Same paging rule as the lucky list, but with no packet id check: page 1 replaces,
            // and only the next consecutive page is appended.
            if (msg.page == 1)
            {
                SendMsg = msg;
            }
            else
            {
                if (SendMsg.page + 1 != msg.page)
                    return;

                SendMsg.page = msg.page;
                SendMsg.totalPage = msg.totalPage;
                SendMsg.list.AddRange(msg.list);
            }
            DataUpdate(UPDATE_CODE_7);
        }
        public void UpdateRecvRedPacketList(Proto.RedPacketRecvInfoMsg_54_8 msg)
        {
            if (msg.page == 1)
            {
                RecvMsg = msg;
            }
            else
            {
                if (RecvMsg.page + 1 != msg.page)
                    return;

                RecvMsg.page = msg.page;
                RecvMsg.totalPage = msg.totalPage;
                RecvMsg.list.AddRange(msg.list);
            }
            DataUpdate(UPDATE_CODE_8);
        }
        #endregion

        //左上角转转提示
        private void RemoveRedPacketTipsData(uint id)
        {
            // Only the first matching id is removed, and code 3 fires only when a match was found.
            for (int i = 0; i < RedPacketTipsIdList.Count; i++)
            {
                if (RedPacketTipsIdList[i] == id)
                {
                    this.RedPacketTipsIdList.Remove(this.RedPacketTipsIdList[i]);
                    DataUpdate(UPDATE_CODE_3);
                    return;
                }
            }
        }

        //此次通讯后抢完还能抢的红包会消失
        public void RemoveAllRedPacketTips()
        {
            this.RedPacketTipsIdList.Clear();
            DataUpdate(UPDATE_CODE_3);
        }

        /// <summary>
        /// 收到红包后，更新详情界面和发送人的界面
        /// </summary>
        public void RobOver(uint id, uint money)
        {
            // A positive money means the player got that amount and the state becomes RECVED; zero
            // means nothing was left and the state becomes OVER. The same rule is applied to every
            // copy of the packet found below.
            RemoveRedPacketTipsData(id);
            if (recvRedPacket != null && recvRedPacket.packetId == id)
            {
                if (money > 0)
                {
                    this.recvRedPacket.recvState = (byte)RecvState.RECVED;
                    this.recvRedPacket.diam = money;
                }
                else
                {
                    this.recvRedPacket.recvState = (byte)RecvState.OVER;
                }
            }
            //收到
            PRecvRedPacket redPacket = GetRecvDataById(id);
            if (redPacket != null)
            {
                if (money > 0)
                {
                    redPacket.recvState = (byte)RecvState.RECVED;
                    redPacket.diam = money;
                }
                else
                {
                    redPacket.recvState = (byte)RecvState.OVER;
                }
                DataUpdate(UPDATE_CODE_8);
            }
            //发出
            PSendRedPacket sendPacket = GetSendDataById(id);
            if (sendPacket != null)
            {
                // The count is capped at packetNum. Example: packetNum 5 and recvNum 5 give 6
                // after the increment, which is clamped back to 5.
                sendPacket.recvNum++;
                if (sendPacket.packetNum < sendPacket.recvNum)
                    sendPacket.recvNum = sendPacket.packetNum;

                DataUpdate(UPDATE_CODE_7);
            }


            // When the shown detail packet belongs to this player and matches the id, a new row is
            // built from the detail's type, time and count plus the player's own id, job and name,
            // and it is appended to the received list.
            if (recvRedPacket.roleId == MeVo.instance.Id && recvRedPacket.packetId == id)
            {
                PRecvRedPacket redPacket1 = new PRecvRedPacket();
                redPacket1.packetId = id;
                redPacket1.type = recvRedPacket.type;
                redPacket1.time = recvRedPacket.time;
                redPacket1.packetNum = recvRedPacket.packetNum;
                redPacket1.roleId = MeVo.instance.Id;
                redPacket1.job = MeVo.instance.job;
                redPacket1.name = MeVo.instance.Name;
                redPacket1.diam = money;
                if (money > 0)
                {
                    redPacket1.recvState = (byte)RecvState.RECVED;
                    redPacket1.diam = money;
                }
                else
                {
                    redPacket1.recvState = (byte)RecvState.OVER;
                }
                RecvMsg.list.Add(redPacket1);
                DataUpdate(UPDATE_CODE_8);
            }
        }

        #region 数据获取
        /// <summary>
        /// Linear search that returns the first record with the id, or null when no record has it;
        /// GetRecvDataById works the same way on the received list.
        /// </summary>
        public PCustomDataType.PSendRedPacket GetSendDataById(uint id)
        {
            foreach (PCustomDataType.PSendRedPacket record in SendMsg.list)
            {
                if (record.packetId == id)
                {
                    return record;
                }
            }
            return null;
        }
        public PCustomDataType.PRecvRedPacket GetRecvDataById(uint id)
        {
            foreach (PCustomDataType.PRecvRedPacket record in RecvMsg.list)
            {
                if (record.packetId == id)
                {
                    return record;
                }
            }
            return null;
        }
        #endregion

        public string GetTypeDesc(RedPacketType type)
        {
            // Guild maps to the RedPacketMode_100 text; every other type gets the
            // RedPacketMode_200 text.
            return type == RedPacketType.Guild ? LanguageManager.GetWord("RedPacketMode_100") : LanguageManager.GetWord("RedPacketMode_200");
        }
    }//class
}//namespace

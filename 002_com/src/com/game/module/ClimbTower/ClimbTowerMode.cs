/*
 * Keeps the client's tower progress and sends the tower requests. UpdateTowerStatus copies a
 * status reply into the properties the views read, and the ResetTimes and CurSpiritSoul setters
 * raise dataUpdated with UPDATE_RESET_TIMES or UPDATE_SPIRIT_SOUL. MapId is not stored but derived
 * from LastMapId and the tower table's next links. Each request method serializes a message with
 * Module_8 and sends it under module 8 with its command number; ResetTower and Mopup clear
 * isUpdate first.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using Proto;
using com.game.utils;
using com.game;
using com.game.Public.Confirm;
using System.IO;
using com.game.vo;
using com.game.module.map;
using com.game.sound;
using com.game.consts;

namespace Com.Game.Module.ClimbTower
{
    public class ClimbTowerMode : BaseMode<ClimbTowerMode>
    {

        private char[] layerChar = new char[] { '一', '二', '三', '四', '五', '六', '七', '八', '九' };

        private uint _curSpiritSoul;
        private byte resetTimes;
        private bool isFirst = true;

        public readonly int UPDATE_RESET_TIMES = 1;
        public readonly int UPDATE_SPIRIT_SOUL = 2;

        public uint MaxId { get; private set; }

        public uint LastMapId { get; set; }

        public bool isUpdate { get; set; }

        /// <summary>
        /// With nothing cleared (LastMapId 0) the current map is the first table row; otherwise it
        /// is the floor after LastMapId, or LastMapId itself when that row's next is 0. Example:
        /// LastMapId 1005 whose next is 1006 gives 1006.
        /// </summary>
        public uint MapId
        {
            get
            {
                if (LastMapId == 0)
                {
                    return (uint)BaseDataMgr.instance.GetTowerList()[0].id;
                }
                var mapId = (uint)BaseDataMgr.instance.GetTower(LastMapId).next;
                if (mapId == 0)
                {
                    mapId = LastMapId;
                }
                return mapId;
            }
        }

        // 累积十魂
        public uint SpiritPoint { get; set; }

        // 累积妖魂
        public uint SpiritSoul { get; set; }

        // 本次升级获得的十魂
        public int SpiritPoint_Add { get; set; }

        // 本次升级获得的妖魂
        public int SpiritSoul_Add { get; set; }

        // 当前可以领取的妖魂
        public uint CurSpiritSoul
        {
            get { return _curSpiritSoul; }
            set { _curSpiritSoul = value; DataUpdate(UPDATE_SPIRIT_SOUL); }
        }

        // 已领取的十魂
        public uint SpiritPointCanUse { get; set; }

        // 已领取的妖魂
        public uint SpiritSoulCanUse { get; set; }

        //当前层
        public int CurStage { get; set; }

        // 重置价格
        public ushort Price { get; set; }

        public void UpdateTowerStatus(DungeonTowerInfoMsg_8_20 msg)
        {

            // From the second reply on, a change of map id records that floor's points as the
            // gains the main view shows once; the first reply only loads state.
            if (!isFirst && LastMapId != msg.mapid)
            {
                SysThroughVo tv = BaseDataMgr.instance.GetTower(msg.mapid);
                if (tv != null)
                {
                    SpiritPoint_Add = tv.spirit_point;
                    SpiritSoul_Add = tv.soul_point;
                }
            }
            LastMapId = msg.mapid;
            MaxId = msg.maxid;
            SpiritPointCanUse = msg.spiritPoint;
            SpiritSoulCanUse = msg.spiritSoul;
            Hp = msg.hp;
            // ResetTimes is assigned after LastMapId, MaxId, the claimable points and Hp, so
            // dataUpdated listeners already see those new values.
            ResetTimes = msg.resetTime;
            Price = msg.price;
            isFirst = false;
        }

        public uint Hp { get; set; }

        public byte ResetTimes
        {
            get { return resetTimes; }
            set { resetTimes = value; DataUpdate(UPDATE_RESET_TIMES); }
        }
        public int Layer { get; set; }

        /// <summary>
        /// Linear scan of the tower table matching map_id, not the row id.
        /// </summary>
        public bool IsTowerMapId(uint mapId)
        {
            List<SysThroughVo> towerList = BaseDataMgr.instance.GetTowerList();
            foreach(SysThroughVo val in towerList)
            {
                if (val.map_id == mapId)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 获取爬塔信息
        /// </summary>
        public void GetTowerInfo()
        {
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView();
            MemoryStream stream = new MemoryStream();
            Proto.Module_8.write_8_20(stream);
            AppNet.gameNet.send(stream, 8, 20);
        }

        /// <summary>
        /// 点击获取灵魂按钮
        /// </summary>
        public void ReceiveTowerReward()
        {
            MemoryStream stream = new MemoryStream();
            Proto.Module_8.write_8_21(stream);
            AppNet.gameNet.send(stream, 8, 21);
        }

        /// <summary>
        /// 重置爬塔
        /// </summary>
        public void ResetTower()
        {
            // Clearing isUpdate first makes the next status refresh centre on the current floor
            // instead of calling OpenItem.
            isUpdate = false;
            MemoryStream stream = new MemoryStream();
            Proto.Module_8.write_8_22(stream);
            AppNet.gameNet.send(stream, 8, 22);
        }

        public void Mopup()
        {
            isUpdate = false;
            MemoryStream stream = new MemoryStream();
            Proto.Module_8.write_8_27(stream);
            AppNet.gameNet.send(stream, 8, 27);
        }

        /// <summary>
        /// 发送离线妖魂请求
        /// </summary>
        public void RequestSpiritSoul()
        {
            MemoryStream stream = new MemoryStream();
            Proto.Module_8.write_8_23(stream);
            AppNet.gameNet.send(stream, 8, 23);
        }

        /// <summary>
        /// Walks the next chain from the current map and returns the first row whose parsed goods
        /// contain an entry starting with GoodsConst.JINGJIE_DAN_ID; returns null when the chain
        /// ends without one.
        /// </summary>
        public SysThroughVo GetNextHaveJJD()
        {
            //返回下一个消耗晶经丹的层数数据
            SysThroughVo vo = BaseDataMgr.instance.GetTower(MapId);
            do
            {
                int[][] goods = StringUtils.GetArrayStringToInt2(vo.goods);

                foreach (int[] points in goods)
                {
                    if (points[0] == GoodsConst.JINGJIE_DAN_ID)
                    {
                        return vo;
                    }
                }
                vo = BaseDataMgr.instance.GetTower((uint)vo.next);
            } while (vo != null);
            return vo;
        }

        public string GetFullName(SysThroughVo vo)
        {
            // vo.layer indexes layerChar from 1, so it must lie between 1 and 9.
            string name = vo.name + LanguageManager.GetWord("ClimbTowerMode_100") + layerChar[vo.layer - 1] + LanguageManager.GetWord("ClimbTowerMode_200");
            return name;
        }
    }
}

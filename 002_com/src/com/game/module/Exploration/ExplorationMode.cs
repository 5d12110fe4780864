/*
 * Holds the exploration dungeon state from message 8_30, patches its price and ids from 8_31, and
 * keeps the last sweep result. After each change it raises DataUpdate with a code so that
 * listening views redraw. Info and refresh requests go out as module 8 commands 30 and 31.
 */
using System.IO;
using com.game;
using com.game.data;
using com.game.Public.Message;
using com.game.utils;
using Proto;
using com.game.manager;
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.Exploration
{
    public class ExplorationMode : BaseMode<ExplorationMode>
    {
        public DungeonExplorationMsg_8_30 data;
        public readonly int UPDATE_INFO = 1;
        public readonly int UPDATE_LIST = 1;
        public readonly int UPDATE_SWEEP = 11;

        public readonly int enterCountMax = 10;

        public override bool ShowTips
        {
            get
            {
                if (data == null)
                {
                    return false;
                }
                // The tip shows only when data has arrived, the cooldown has run out, fewer than
                // enterCountMax entries are used and the open check for id 40 passes.
                return endTimestamp - com.game.module.SystemData.ServerTime.Instance.Timestamp <= 0 && data.enterCounter < enterCountMax && OpenLevelLimitManager.CheckOpenState(40, false);
            }
        }

        public DungeonMopUpMsg_8_15 SweepMsg;
        public int endTimestamp;
        public void updateAllData(DungeonExplorationMsg_8_30 msg)
        {
            data = msg;
            // coolTime is added to the current server timestamp, which turns a remaining span into
            // an absolute end time in the same units.
            endTimestamp = (int)msg.coolTime + com.game.module.SystemData.ServerTime.Instance.Timestamp;
            DataUpdate(UPDATE_INFO);
        }

        public void updateList(DungeonRefreshExplorationMsg_8_31 msg)
        {
            // A refresh reply is ignored until the full info has been received.
            if (data != null)
            {
                data.price = msg.price;
                data.id = msg.id;
                DataUpdate(UPDATE_LIST);
            }
        }

        public void updateSweep(DungeonMopUpMsg_8_15 SweepMsg)
        {
            this.SweepMsg = SweepMsg;
            DataUpdate(UPDATE_SWEEP);
        }
        public void ApplyExplorationInfo()
        {
            MemoryStream stream = new MemoryStream();
            Module_8.write_8_30(stream);
            com.game.AppNet.gameNet.send(stream, 8, 30);
        }

        public void ApplyExplorationRefresh()
        {
            MemoryStream stream = new MemoryStream();
            Module_8.write_8_31(stream);
            com.game.AppNet.gameNet.send(stream, 8, 31);
        }

        public bool isExplorationCopy(uint mapId)
        {
            SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(mapId);
            // Exploration copies are map type 2 with a subtype from 8 to 15 inclusive, so subtype
            // 16 fails.
            return mapVo.type == 2 && (mapVo.subtype >= 8 && mapVo.subtype <= 15);
        }
    }
}

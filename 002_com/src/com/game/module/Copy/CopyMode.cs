/*
 * Holds dungeon flags shared by the copy views and sends the quit, all-star reward and gold-pickup
 * requests. CopyControl sets IsRunOpenCopy and openCopyById while opening the UI. Its all-star
 * reward handler stores RewardGroupid and raises UPDATE_ALLSTARS_REWARD. The quit response calls
 * OpenAfterExitCopyPanel, which opens the panel recorded earlier by SetAfterExitCopyOpenPanel.
 */
using System.Collections.Generic;
using System.IO;
using Assets.Scripts.com.game.consts;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.map;
using com.game.module.test;
using Proto;

namespace Com.Game.Module.Copy
{
    /// <summary>
    /// 副本进出：退出(8_4)、全星奖励(8_26)、金币道具拾取、退出后要打开的界面。
    /// </summary>
    public class CopyMode : BaseMode<CopyMode>
    {
        public readonly int UPDATE_ALLSTARS_REWARD = 1;

        public bool IsRunOpenCopy;
        public bool openCopyById;
        public uint RewardGroupid;
        private AfterExitCopyOpenPanel afterExitPanel;

        public static bool isCopyMap(SysMapVo mapVo)
        {
            // Only maps of type COPY whose subtype equals CopyType.Common count, and a null map
            // does not.
            return mapVo != null && mapVo.type == (int)MapType.COPY && mapVo.subtype == (int)CopyType.Common;
        }

        /// <summary>
        /// 掉落该物品的副本(奖励表 goods_reward1..3)，去掉 removeCopySubType 中的地图子类型，最多 maxCount 个
        /// </summary>
        public static int[] GetGoodsCopySource(uint goodsId, int maxCount, List<int> removeCopySubType)
        {
            List<int> result = new List<int>();
            foreach (SysDungeonRewardVo vo in BaseDataMgr.instance.GetDataListByType<SysDungeonRewardVo>())
            {
                SysMapVo mapVo = BaseDataMgr.instance.GetMapVo((uint)vo.map_id);
                // A row is skipped once maxCount map ids are collected, when its map is missing,
                // or when the map's subtype is in the exclusion list. A null list excludes
                // nothing. With maxCount 2, the first two matching rows are returned.
                if (result.Count >= maxCount || mapVo == null || (removeCopySubType != null && removeCopySubType.Contains(mapVo.subtype)))
                {
                    continue;
                }
                if (System.Array.IndexOf(vo.goods_reward1, goodsId) >= 0 || System.Array.IndexOf(vo.goods_reward2, goodsId) >= 0
                    || System.Array.IndexOf(vo.goods_reward3, goodsId) >= 0)
                {
                    result.Add(vo.map_id);
                }
            }
            return result.ToArray();
        }

        public void ApplyQuitCopy()
        {
            AppNet.gameNet.send(new MemoryStream(), 8, 4);
        }

        public void ApplyGetAllstarsReward(uint groupId, byte phase)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUInt(ms, groupId);
            // The body holds the group id as a uint, followed by the phase as one byte.
            proto_util.writeUByte(ms, phase);
            AppNet.gameNet.send(ms, 8, 26);
        }

        /// <summary>
        /// 副本里拾取的金币/银币
        /// </summary>
        public void NotifyGetGoldItem(uint gold, uint silver)
        {
            MemoryStream ms = new MemoryStream();
            proto_util.writeUInt(ms, gold);
            proto_util.writeUInt(ms, silver);
            AppNet.gameNet.send(ms, 8, 14);
        }

        public void SetAfterExitCopyOpenPanel(int panelId, object panelData)
        {
            afterExitPanel.PanelId = panelId;
            afterExitPanel.PanelData = panelData;
        }

        /// <summary>
        /// 退出副本后打开 SetAfterExitCopyOpenPanel 记下的界面(UIGuideConst 编号)
        /// </summary>
        public void OpenAfterExitCopyPanel()
        {
            // A PanelId of 0 means nothing is recorded. After opening, the record is replaced with
            // a new instance, so the stored id and data are not reused on a later exit.
            if (afterExitPanel.PanelId != 0)
            {
                UIGuideConst.openByUIGuideID(afterExitPanel.PanelId, afterExitPanel.PanelData);
                afterExitPanel = new AfterExitCopyOpenPanel();
            }
        }
    }
}

/*
 * Shows the rewards of one configured gift list as items built by an ItemAsynCreater. Init loads
 * the list for the gift id in type and starts every entry as canNotGet; setItemStatus changes an
 * entry's state, and InitItemList later creates items only for entries not yet hadGet. Each
 * created item takes its stored status and is kept in itemDic by index, so later status changes
 * reach it.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.Activity
{
    public class ActivityRewardView : SimpleView
    {
        public int type;
        public ItemAsynCreater itemCreater;
        public GameObject itemTemplete;
        public Dictionary<byte, ActivityItem> itemDic = new Dictionary<byte, ActivityItem>();
        public List<SysGiftVo> giftList;
        public List<StatusReward> statusList = new List<StatusReward>();
        private bool isInit;

        protected override void Init()
        {
            itemTemplete = FindChild("grid/1");
            itemTemplete.SetActive(false);
            GameObject grid = FindChild("grid");
            itemCreater = NGUITools.AddMissingComponent<ItemAsynCreater>(grid);
            itemCreater.interval = 5;
            itemCreater.parent = grid;
            itemCreater.itemTemplete = itemTemplete;

            // type must be set before Init runs, because it selects the gift list, and statusList
            // is sized to match it one entry per gift.
            giftList = BaseDataMgr.instance.GetGiftListByID(type);
            for (int i = 0; i < giftList.Count; i++)
            {
                statusList.Add(StatusReward.canNotGet);
            }
            
        }

        public void InitItemList()
        {
            // Guarded so the items are built once; a second build would add duplicate keys to
            // itemDic.
            if (isInit)
                return;

            isInit = true;
            int k = 0;
            for (int i = 0; i < giftList.Count; i++)
            {
                if (statusList[i] == StatusReward.hadGet)
                    continue;
                
                ItemInfo info = new ItemInfo();
                info.giftVO = giftList[i];
                info.index = (byte)i;
                // k counts only the entries that are not skipped: the first three are created at
                // once, the rest through AddAsyn with the interval of 5 set in Init.
                if ((++k) < 4)
                {
                    itemCreater.Add<ActivityItem>(OnItemCreateComplete, info);
                }
                else
                {
                    itemCreater.AddAsyn<ActivityItem>(OnItemCreateComplete, info);
                }
            }
        }

        private void OnItemCreateComplete(ActivityItem item, object data)
        {
            ItemInfo info = data as ItemInfo;
            item.SetInfo(info.giftVO, info.index);
            item.status = statusList[info.index];
            // Stores the item under its index in giftList, not under its position in the grid.
            itemDic.Add(info.index, item);
            itemCreater.Reposition();
        }

        public void setItemStatus(int i, StatusReward state)
        {
            statusList[i] = state;
            // The item may not exist yet, either because it is still being created or because it
            // was skipped; in the first case the stored status is applied when
            // OnItemCreateComplete runs.
            if (itemDic.ContainsKey((byte)i))
            {
                itemDic[(byte)i].status = state;
            }
        }
    }

    class ItemInfo
    {
        public SysGiftVo giftVO;
        public byte index;
    }
}

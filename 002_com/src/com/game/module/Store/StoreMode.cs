/*
 * Caches per-shop data from the server (goods lists, refresh cost and next refresh time) and NPC
 * talk lines from config. It raises DataUpdate codes that open views listen for. shopType selects
 * the shop used by CheckAndGetStoreItems, GetGridNum, the parameterless GetRefreshInfo and
 * GetRandomContent, so it must be set before they are called. Refreshes follow a fixed daily
 * schedule at 9, 12, 18 and 21 o'clock server time, computed in GetNextRefreshTime and mirrored as
 * text in GetNexRefreshTimeStr.
 */
using System;
using System.Collections.Generic;
using com.game.consts;
using com.game.manager;
using com.game.module.test;
using PCustomDataType;
using com.game.module.SystemData;
using com.game.utils;
using com.game.data;
using com.game.Public.Message;

namespace com.game.module.Store
{
    public class StoreMode : BaseMode<StoreMode>
    {
        /// <summary>
        /// Slot of the last confirmed purchase, 1-based as sent by the server.
        /// </summary>
        public byte buyPos;

        /// <summary>
        /// The shop currently selected; NPCShopView.OpenView sets it to the NPC shop.
        /// </summary>
        public StoreShopConst.StoreType shopType;

        /// <summary>
        /// 刷新商品内容
        /// </summary>
        public readonly int UPDATE_LIMITED = 1;
        /// <summary>
        /// 刷新道具通货商品
        /// </summary>
        public readonly int UPDATE_GOODS = 2;
        /// <summary>
        /// 刷新金币商品
        /// </summary>
        public readonly int UPDATE_GOLDGOODS = 3;
        /// <summary>
        /// 刷新商店信息
        /// </summary>
        public readonly int UPDATE_REFRESH = 4;
        /// <summary>
        /// 刷新商品购买信息
        /// </summary>
        public readonly int UPDATE_BUYGOODS = 5;

        #region private
        /// <summary>
        /// UpdateStoreItems adds a shop's entries to storeItems, nextRefreshTimes and refreshInfos
        /// together. A shop present in storeItems is therefore present in the other two.
        /// </summary>
        public Dictionary<StoreShopConst.StoreType, RefreshVo> refreshInfos = new Dictionary<StoreShopConst.StoreType, RefreshVo>();

        public  Dictionary<StoreShopConst.StoreType, List<PShopItem>> storeItems = new Dictionary<StoreShopConst.StoreType, List<PShopItem>>();

        public Dictionary<StoreShopConst.StoreType, List<string>> sayContents = new Dictionary<StoreShopConst.StoreType, List<string>>();

        public Dictionary<StoreShopConst.StoreType, uint> nextRefreshTimes = new Dictionary<StoreShopConst.StoreType, uint>();
        #endregion

        /// <summary>
        /// Returns null when the shop's list has not been received yet.
        /// </summary>
        public List<PShopItem> GetStoreItems(StoreShopConst.StoreType shopType)
        {
            if (storeItems.ContainsKey(shopType))
                return storeItems[shopType];
            return null;
        }

        public void CheckAndGetStoreItems()
        {
            if (storeItems.ContainsKey(shopType))
            {
                // Relies on nextRefreshTimes having an entry whenever storeItems does.
                uint nextRefreshTime = nextRefreshTimes[shopType];
                // The cache expires once the recorded refresh time has passed; a list received at
                // 10:00 expires after 12:00.
                if (nextRefreshTime < ServerTime.Instance.Timestamp)
                {
                    Singleton<StoreControl>.Instance.GetStoreInfo(shopType);
                }
            }
            else
            {
                Singleton<StoreControl>.Instance.GetStoreInfo(shopType);    
            }
        }

        /**
         * 更新限量物品
         * 
         * */
        public void UpdateStoreItems(StoreShopConst.StoreType shopType, List<PShopItem> items, byte refreshType, uint refreshMoney, ushort num)
        {
            // Sorts ascending by pos so that list index pos - 1 holds the goods at server slot
            // pos, as long as slots run from 1 without gaps. UpdateBuy and NPCShopView both index
            // the list this way.
            items.Sort(delegate(PShopItem right, PShopItem left)
            {
                return right.pos.CompareTo(left.pos);
            });
            // The expiry is computed locally from the time the list arrives.
            uint nextRefreshTime = GetNextRefreshTime();

            if (!storeItems.ContainsKey(shopType))
            {
                storeItems.Add(shopType, items);
                nextRefreshTimes.Add(shopType, nextRefreshTime);
                RefreshVo refreshVo = new RefreshVo();
                refreshVo.moneyType = refreshType;
                refreshVo.money = refreshMoney;
                refreshVo.num = num;
                refreshInfos.Add(shopType, refreshVo);
            }
            else
            {
                storeItems[shopType] = items;
                nextRefreshTimes[shopType] = nextRefreshTime;
                // The existing RefreshVo is updated in place, so references already obtained
                // through GetRefreshInfo see the new values.
                refreshInfos[shopType].moneyType = refreshType;
                refreshInfos[shopType].money = refreshMoney;
                refreshInfos[shopType].num = num;
            }

            DataUpdate(UPDATE_GOODS);
        }

        /**
         * 更新购买，
         * 
         * */
        public void UpdateBuy(StoreShopConst.StoreType shopType, byte pos)
        {
            this.buyPos = pos;
            // Expects the shop's list to be cached already. A purchase lowers the remaining count
            // of its slot by one.
            List<PShopItem> addItems = storeItems[shopType];
            PShopItem item = addItems[pos - 1];//减掉一个，然后更新
            item.count -= 1;
            uint goodsId = item.goodsId;
            long num = item.num;
            string iteName;
            if (GoodsConst.IsEquip(goodsId))
            {
                iteName = BaseDataMgr.instance.getEquipVo(goodsId).name;
            }
            else
            {
                iteName = BaseDataMgr.instance.getGoodsVo(goodsId).name;
            }

            com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("StoreMode_200") + iteName + "[03cc04]X" + num, MessageManager.ShowType.NORMAL);
            // Views are notified only when the purchase belongs to the selected shop; the message
            // is shown either way.
            if (this.shopType == shopType)
                DataUpdate(UPDATE_BUYGOODS);
        }

        /// <summary>
        /// 获取商品列表数量
        /// </summary>
        /// <returns></returns>
        public int GetGridNum()
        {
            // Reads the cell count from the store config for the current shop type.
            SysStoresVo vo = BaseDataMgr.instance.GetStoreVo((byte)shopType, 100);
            return vo.cell_number;
        }

        public RefreshVo GetRefreshInfo()
        {
            if (refreshInfos.ContainsKey(shopType))
            {
                return refreshInfos[shopType];
            }
            return null;
        }

        public RefreshVo GetRefreshInfo(StoreShopConst.StoreType type)
        {
            if (refreshInfos.ContainsKey(type))
            {
                return refreshInfos[type];
            }
            return null;
        }

        public void InitSayContent()
        {
            // Groups each store config row's talk line under its store type. Each call appends, so
            // calling it twice adds the lines again.
            Dictionary<uint, object>.ValueCollection vcDCFSEVO = BaseDataMgr.instance.GetDicByType<SysStoresVo>().Values;
            foreach (SysStoresVo vo in vcDCFSEVO)
            {
                string talk = vo.talk;
                StoreShopConst.StoreType type = (StoreShopConst.StoreType)((byte)vo.type);
                List<string> list = null;
                if (sayContents.ContainsKey(type))
                {
                    list = sayContents[type];
                }
                else
                {
                    list = new List<string>();
                    sayContents[type] = list;
                }
                list.Add(talk);
            }
        }

        public string GetRandomContent()
        {
            List<string> list = sayContents[shopType];
            // Range with int arguments excludes the upper bound, so the index falls in 0 to Count
            // - 1. The list must exist and not be empty.
            int index = UnityEngine.Random.Range(0, list.Count);
            return list[index];
        }

        public string GetNexRefreshTimeStr()
        {
            DateTime dateTime = TimeUtil.GetServerDateTime();
            string timeStr = LanguageManager.GetWord("StoreShopView.today9Hour");
            // Checks run from the latest hour to the earliest, and the first match wins; 19:00
            // falls into the 18 branch and names 21:00 today.
            if (dateTime.Hour >= 21)
            {
                timeStr = LanguageManager.GetWord("StoreShopView.tomorrow9Hour");
            }
            else if (dateTime.Hour >= 18)
            {
                timeStr = LanguageManager.GetWord("StoreShopView.today21Hour");
            }
            else if (dateTime.Hour >= 12)
            {
                timeStr = LanguageManager.GetWord("StoreShopView.today18Hour");
            }
            else if (dateTime.Hour >= 9)
            {
                timeStr = LanguageManager.GetWord("StoreShopView.today12Hour");
            }
            return timeStr;
        }

        public uint GetNextRefreshTime()
        {
            DateTime dateTime = TimeUtil.GetServerDateTime();
            // Starts from 9:00 today and adds hours. At 14:30 the hour ≥ 12 branch gives 9:00 + 9
            // h = 18:00; at 22:00 the result is 9:00 tomorrow; before 9:00 no branch matches and
            // 9:00 today is kept.
            DateTime time = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, 9, 0, 0);
            DateTime nextTime = time;

            if (dateTime.Hour >= 21)
            {
                nextTime = nextTime.AddHours(24);
            }
            else if (dateTime.Hour >= 18)
            {
                nextTime = nextTime.AddHours(12);
            }
            else if (dateTime.Hour >= 12)
            {
                nextTime = nextTime.AddHours(9);
            }
            else if (dateTime.Hour >= 9)
            {
                nextTime = nextTime.AddHours(3);
            }

            // Converted to the integer timestamp that CheckAndGetStoreItems compares with
            // ServerTime.Timestamp.
            uint timeInt = TimeUtil.ConvertDateTimeInt(nextTime);
            return timeInt;
        }
    }
}

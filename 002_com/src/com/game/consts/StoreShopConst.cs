/*
 * Defines shop layout counts, goods states, the NPC shop's ids, and the shop and currency enums,
 * and resolves currency icon names. getMoneyIconByStoreType picks the currency each shop type
 * sells for and passes it to getMoneyIconByMoneyType, which turns that currency into an icon
 * sprite name. In both methods an input with no match ends as an empty string. The class keeps no
 * state, so the methods can be called in any order.
 */
using System;

namespace com.game.consts
{
    /// <summary>
    /// ITEMNUMBER_12 is 20, so per-row counts come from the values, not the names. NPC_SHOP_NPC_ID
    /// is a string while NPC_SHOP_MAP_ID is a uint, so each must be compared with ids of its own
    /// type. StoreType is byte-backed and skips 0x07.
    /// </summary>
    public class StoreShopConst
    {
        /// <summary>
        /// 每行显示6个index项
        /// </summary>
        public const int ITEMNUMBER_6 = 6;
        /// <summary>
        /// 每行显示20个index项
        /// </summary>
        public const int ITEMNUMBER_12 = 20;

        /// <summary>
        /// 商品状态:可购买
        /// </summary>
        public const int GOODSTATE_CAN_BUY = 0;
        /// <summary>
        /// 商品状态:不可购买
        /// </summary>
        public const int GOODSTATE_CANNOT_BUY = 1;

        /// <summary>
        /// NPC商店NPC ID
        /// </summary>
        public const string NPC_SHOP_NPC_ID = "100117";

        /// <summary>
        /// NPC商店ID
        /// </summary>
        public const uint NPC_SHOP_MAP_ID = 10001;

        /// <summary>
        /// 商店类型
        /// </summary>
        public enum StoreType : byte
        {
            /// <summary>
            /// 综合商店
            /// </summary>
            SHOPTYPE_GERNAL = 0x01,
            /// <summary>
            /// 竞技商店
            /// </summary>
            SHOPTYPE_ARENA = 0x02,
            /// <summary>
            /// 远征商店
            /// </summary>
            SHOPTYPE_YUANZHENG = 0x03,
            /// <summary>
            /// 往仙台商店
            /// </summary>
            SHOPTYPE_WANGXIANTAI = 0x04,
            /// <summary>
            /// 公会商店
            /// </summary>
            SHOPTYPE_GUILD = 0x05,
            /// <summary>
            /// 好友对战商店
            /// </summary>
            SHOPTYPE_PVPDUEL = 0x06,
            /// <summary>
            /// 活跃商店
            /// </summary>
            SHOPTYPE_LIVENESS = 0x08,
            /// <summary>
            /// NPC商店
            /// </summary>
            SHOPTYPE_NPCSHOP = 0x09,
            eST_ITEM, CHOUSHANG, Limit, STORE_WING, DAILY, EQUIP_REFINE,
        }

        /// <summary>
        /// PLimitGoods.saleType: integral goods never sell out; the others have a limited count.
        /// </summary>
        public enum PLimitSaleType
        {
            INTEGRAL = 1, SOLD_LIST_CONS, TIMES_CONS, SOLD_LIST_RECHARGE, TIMES_RECHARGE, SOLD_LIST_SINGLE_RECHARGE
        }

        /// <summary>
        /// MONEY 货币类型
        /// </summary>
        public enum MoneyType
        {
            /// <summary>
            /// 热销货币
            /// </summary>
            Hot = 0,
            /// <summary>
            /// 钻石
            /// </summary>
            Diamond = 1,
            /// <summary>
            /// 金币
            /// </summary>
            Gold = 2,
            /// <summary>
            /// 风云币
            /// </summary>
            ARENA = 3,
            /// <summary>
            /// 无双币
            /// </summary>
            EXPEDITION = 4,
            /// <summary>
            /// 神魄加强石
            /// </summary>
            SPIRIT = 5,
            /// <summary>
            /// 热忱
            /// </summary>
            Contribution = 6,
            /// <summary>
            /// 龙卡
            /// </summary>
            DragonCard = 7,
            /// <summary>
            /// 活跃度
            /// </summary>
            Liveness =8
        }
        /// <summary>
        /// 根据货币类型获取货币对应的ICON图片索引
        /// </summary>
        /// <param name="moneyType"></param>
        /// <returns></returns>
        public static String getMoneyIconByMoneyType(MoneyType moneyType)
        {
            // Checks each currency in turn. Hot (0) has no branch, so it and any undefined value
            // cast to MoneyType reach the final return and give an empty string.
            if(StoreShopConst.MoneyType.Gold == moneyType)
            {
                return "icon_yb_1";
            }
            else if(StoreShopConst.MoneyType.Diamond == moneyType)
            {
                return "icon_ls_1";
            }
            else if(StoreShopConst.MoneyType.ARENA == moneyType)
            {
                return "fengyunbi_1";
            }
            else if(StoreShopConst.MoneyType.EXPEDITION == moneyType)
            {
                return "wudoubi_1";
            }
            else if (StoreShopConst.MoneyType.SPIRIT == moneyType)
            {
                return "shenpo";
            }
            else if ((StoreShopConst.MoneyType.Contribution == moneyType))
            {
                return "rongyibi";
            }
            else if ((StoreShopConst.MoneyType.DragonCard == moneyType))
            {
                return "longhuge";
            }
            else if (StoreShopConst.MoneyType.Liveness == moneyType)
            {
                return "huoyuebi";
            }
            return string.Empty;
        }
        /// <summary>
        /// 根据商品类型获取货币对应的ICON图片索引
        /// </summary>
        /// <param name="shopType"></param>
        /// <returns></returns>
        public static String getMoneyIconByStoreType(StoreType shopType)
        {
            // Starts empty, so a shop type with no branch, such as 0 or the unused 0x07, returns
            // an empty string rather than null.
            string iconName = string.Empty;
            // Each shop type selects one currency; for example, SHOPTYPE_ARENA becomes
            // MoneyType.ARENA and so "fengyunbi_1". The general shop uses Gold, the guild shop
            // uses Contribution and the friend duel shop uses DragonCard.
            if(StoreType.SHOPTYPE_GERNAL == shopType)
            {
                iconName = getMoneyIconByMoneyType(MoneyType.Gold);
            }
            else if(StoreType.SHOPTYPE_ARENA == shopType)
            {
                iconName = getMoneyIconByMoneyType(MoneyType.ARENA);
            }
            else if (StoreType.SHOPTYPE_YUANZHENG == shopType)
            {
                iconName = getMoneyIconByMoneyType(MoneyType.EXPEDITION);
            }
            else if (StoreType.SHOPTYPE_WANGXIANTAI == shopType)
            {
                iconName = getMoneyIconByMoneyType(MoneyType.SPIRIT);
            }
            else if (StoreType.SHOPTYPE_GUILD == shopType)
            {
                iconName = getMoneyIconByMoneyType(MoneyType.Contribution);
            }
            else if (StoreType.SHOPTYPE_PVPDUEL == shopType)
            {
                iconName = getMoneyIconByMoneyType(MoneyType.DragonCard);
            }
            else if (StoreType.SHOPTYPE_LIVENESS == shopType)
            {
                iconName = getMoneyIconByMoneyType(MoneyType.Liveness);
            }else if(StoreType.SHOPTYPE_NPCSHOP == shopType ){

                // The NPC shop is the only shop type paired with Diamond, and no shop type maps to
                // Hot.
                iconName = getMoneyIconByMoneyType(MoneyType.Diamond);
            }

                // Never null: the value is either a literal from getMoneyIconByMoneyType or the
                // initial empty string.
                return iconName;
        }
    }
}

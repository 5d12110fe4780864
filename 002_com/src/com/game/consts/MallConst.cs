/*
 * Translates goods ids into mall ids: GetMallId maps a fixed set of goods ids onto the uint
 * constants declared below it and returns 0 for any goods id it does not list.
 */
namespace com.game.consts
{
    class MallConst
    {
        /// <summary>
        /// This is a pure lookup with no state. Goods ids 100040 to 100043 give Feather_1 to
        /// Feather_4 (40 to 43), and 100050 to 100059 give Feather_awaken_0 to 9 (80 to 89), so
        /// goods id 100052 gives 82. Callers can treat 0 as "no mall id", since no constant here is
        /// 0.
        /// </summary>
        public static uint GetMallId(uint goodsId)
        {
            switch (goodsId)
            {
                case 100040:
                    return Feather_1;
                case 100041:
                    return Feather_2;
                case 100042:
                    return Feather_3;
                case 100043:
                    return Feather_4;
                case 100050:
                    return Feather_awaken_0;
                case 100051:
                    return Feather_awaken_1;
                case 100052:
                    return Feather_awaken_2;
                case 100053:
                    return Feather_awaken_3;
                case 100054:
                    return Feather_awaken_4;
                case 100055:
                    return Feather_awaken_5;
                case 100056:
                    return Feather_awaken_6;
                case 100057:
                    return Feather_awaken_7;
                case 100058:
                    return Feather_awaken_8;
                case 100059:
                    return Feather_awaken_9;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Polish_Id, Polish_Lock_Id and ID_REFINE have no case in GetMallId, so no goods id
        /// reaches them through that method.
        /// </summary>
        public const uint Polish_Id = 38;
        public const uint Polish_Lock_Id = 39;

        public const uint Feather_1 = 40;
        public const uint Feather_2 = 41;
        public const uint Feather_3 = 42;
        public const uint Feather_4 = 43;

        public const uint Feather_awaken_0 = 80;
        public const uint Feather_awaken_1 = 81;
        public const uint Feather_awaken_2 = 82;
        public const uint Feather_awaken_3 = 83;
        public const uint Feather_awaken_4 = 84;
        public const uint Feather_awaken_5 = 85;
        public const uint Feather_awaken_6 = 86;
        public const uint Feather_awaken_7 = 87;
        public const uint Feather_awaken_8 = 88;
        public const uint Feather_awaken_9 = 89;
        public const uint ID_REFINE = 96;
    }
}

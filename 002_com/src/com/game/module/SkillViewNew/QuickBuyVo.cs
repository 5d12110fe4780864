/*
 * Holds the state of one quick purchase: the dialog's texts, the unit price and its currency, the
 * chosen quantity with its step and cap, and the total the window computes. The window changes num
 * and priceTotal in place.
 */
namespace com.game.module.SkillViewNew
{
    using com.game.consts;
    using System.Runtime.InteropServices;

    public class QuickBuyVo
    {
        public string title = string.Empty;
        public int price;
        public int num;
        public int addQuantity = 1;
        public int maxNum;
        public StoreShopConst.MoneyType priceType;
        public int priceTotal;
        public string desc;

        /// <summary>
        /// A maxNum of -1 leaves the quantity uncapped.
        /// </summary>
        public QuickBuyVo(string title, int price, int num, [Optional, DefaultParameterValue(1)] int addQuantity, [Optional, DefaultParameterValue(-1)] int maxNum, [Optional, DefaultParameterValue(StoreShopConst.MoneyType.Gold)] StoreShopConst.MoneyType type, string desc = "")
        {
            this.title = title;
            this.price = price;
            this.num = num;
            this.addQuantity = addQuantity;
            this.maxNum = maxNum;
            this.priceType = type;
            this.desc = desc;
        }
    }
}

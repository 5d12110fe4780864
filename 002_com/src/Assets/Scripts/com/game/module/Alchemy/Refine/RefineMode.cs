/*
 * Holds the refine settings and the extra success rates for each slot. It turns a refine level
 * into its success chance, attribute bonus or gold cost by looking up the SysPurify entry for that
 * star.
 */
using com.game.data;
using com.game.manager;
using com.game.module.test;
using PCustomDataType;
using System.Collections.Generic;

namespace Assets.Scripts.com.game.module.Alchemy.Refine
{
    class RefineMode : BaseMode<RefineMode>
    {
        public bool AutoBuyItem = false;        //是否自动购买

        /// <summary>
        /// The view clears this after the player confirms an auto-buy price, so later attempts buy
        /// without asking again.
        /// </summary>
        public bool AutoBuyTips = true;         //无材料时，是否提示买材料

        public byte UPDATE_ADD_RATE = 1;       //更新附加的概率比例
        public List<PKeyValue> ListAddRate;

        public RefineMode() : base()
        {
        }

        /// <summary>
        /// A missing entry gives 0, and anything below 100 is raised to 100, so the view, which
        /// divides by 100, never shows less than 1%.
        /// </summary>
        public int GetRate(uint star)
        {
            int rate = 0;
            SysPurify purify = BaseDataMgr.instance.GetSysPurifyVoByStar(star);
            if (purify != null)
            {
                rate = purify.chance;
            }
            if (rate < 100)
            {
                rate = 100;
            }
            return rate;
        }

        /// <summary>
        /// Replaces the whole list and signals listeners with UPDATE_ADD_RATE.
        /// </summary>
        internal void UpdateAddRateList(List<PKeyValue> list)
        {
            ListAddRate = list;
            DataUpdate(UPDATE_ADD_RATE);
        }

        /// <summary>
        /// Returns 0 when no entry exists for the star; GetCostMoney does the same for gold.
        /// </summary>
        public int GetAttrAdd(uint star)
        {
            int rate = 0;
            SysPurify purify = BaseDataMgr.instance.GetSysPurifyVoByStar(star);
            if (purify != null)
            {
                rate = purify.effect;
            }
            return rate;
        }

        public int GetCostMoney(uint star)
        {
            int rate = 0;
            SysPurify purify = BaseDataMgr.instance.GetSysPurifyVoByStar(star);
            if (purify != null)
            {
                rate = purify.gold;
            }
            return rate;
        }
    }
}

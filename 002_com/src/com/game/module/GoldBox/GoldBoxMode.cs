/*
 * Keeps the gold box purchase figures and crit list sent by the server, and announces each change
 * to listeners with UPDATE_BUY_INFO or UPDATE_CRIT.
 */
using System.Collections.Generic;
using com.game.module.test;
using PCustomDataType;

namespace Com.Game.Module.GoldBox
{
    public class GoldBoxMode : BaseMode<GoldBoxMode>
    {
        public readonly int UPDATE_BUY_INFO = 1;
        public readonly int UPDATE_CRIT = 2;

        public ushort Times;
        public ushort RemainTimes;
        public ushort Diam;
        public uint Gold;
        public ushort BatchDiam;
        private List<PKeyValue> goldCritList = new List<PKeyValue>();

        public List<PKeyValue> GoldCritList
        {
            get { return goldCritList; }
            set
            {
                // Only assigning a new list announces UPDATE_CRIT; adding to or editing the
                // returned list in place notifies no one.
                goldCritList = value;
                DataUpdate(UPDATE_CRIT);
            }
        }

        public void SetGoldBuyInfo(ushort times, ushort remainTimes, ushort diam, uint gold, ushort batchDiam)
        {
            Times = times;
            RemainTimes = remainTimes;
            Diam = diam;
            Gold = gold;
            BatchDiam = batchDiam;
            DataUpdate(UPDATE_BUY_INFO);
        }
    }
}

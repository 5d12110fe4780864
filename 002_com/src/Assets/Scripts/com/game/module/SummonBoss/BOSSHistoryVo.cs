/*
 * Holds one past round's record: its round id, the boss that appeared, the bet rate and the bosses
 * bet on.
 */
using System;
using System.Collections.Generic;


namespace Assets.Scripts.com.game.module.SummonBoss
{
    public class BOSSHistoryVo
    {
        public UInt16 id;
        public UInt32 boren_boss;
        public Byte bet_rateNum;
        public List<UInt32> list_betBoss;
    }
}

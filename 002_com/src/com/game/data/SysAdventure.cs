/*
 * Plain record with public fields only; extra_reward is a raw string, the other values integers.
 */
using System;
namespace com.game.data
{
    /// <summary>
    /// 探险地图
    /// </summary>
    public class SysAdventure
    {
        public UInt32 unikey;

        public Int32 map_id;

        public Int32 gold_reward;

        public Int32 expedition;

        public String extra_reward;
    }
}

/*
 * Holds one investment row's config text, need, reward, and the stored state and n.
 */
namespace com.game.module.InvestPlan
{
    public class PlanVo
    {
        public ushort planId;
        public int[] need;
        public int plan;
        public uint rewardId;
        public uint num;
        public byte hasGet;
        public string des_a;
        public string des_b;
    }
}

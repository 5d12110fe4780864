/*
 * Plain record of the player's own arena standing, daily counters, cooldown and pending rewards;
 * it has no behaviour, and every field starts at zero.
 */
namespace Com.Game.Module.Arena
{
    public class ArenaVo
    {
        public uint rank = 0;       // 我的排名（ushort不够用）
        public uint bestRank = 0;    // 历史最高排名
        public ushort challengeRemainTimes = 0;      // 剩余挑战次数
        public ushort win = 0;   // 今日胜利次数
        public uint cd = 0;   // 挑战Cd时间戳(毫秒)
        public long awardDiamBind = 0;// 本轮可领取的绑钻 
        public long awardArenaCoin = 0; // 本次可领取竞技币
        public ushort buyTimes = 0;		//剩余可购买次数
        public ushort curDiamond = 0;	//当前需要元宝
    }
}

/*
 * Plain data row of per-level exp, reward and cost fields.
 */
namespace com.game.data
{
	public class SysZifuGrowUpVo
	{
		public uint unikey;
		public int level;
		public int exp;
		public int exp_reward;
		public int gold_reward;
		public int cost;
	}

}

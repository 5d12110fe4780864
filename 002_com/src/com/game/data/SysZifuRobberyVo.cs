/*
 * Plain data row of a level gap with exp and gold ratios.
 */
namespace com.game.data
{
	public class SysZifuRobberyVo
	{
		public uint unikey;
		public int lvl_gap;
		public int exp_ratio;
		public int gold_ratio;
	}
}

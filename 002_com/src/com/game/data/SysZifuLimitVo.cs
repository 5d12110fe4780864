/*
 * Plain data row of a count with attack and loss limits.
 */
namespace com.game.data
{
	public class SysZifuLimitVo
	{
		public uint unikey;
		public int num;
		public int attack_limit;
		public int loss_limit;
	}
}

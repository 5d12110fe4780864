/*
 * Plain data row that pairs an id with a reward string.
 */
namespace com.game.data
{
	public class SysWorldbossRewardVo
	{
		public uint unikey;
		public int id;
		public string reward;
	}
}

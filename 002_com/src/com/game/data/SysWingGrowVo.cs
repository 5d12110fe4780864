/*
 * Plain data row of wing growth fields, with no behaviour.
 */
namespace com.game.data
{
	public class SysWingGrowVo
	{
		public uint unikey;
		public int hp;
		public int att;
		public int def;
		public int gold;
		public string goods;
		public int wing;
		public string grow;
	}
}

/*
 * Plain data row of wing change fields, with no behaviour.
 */
namespace com.game.data
{
	public class SysWingChangeVo
	{
		public uint unikey;
		public int id;
		public string att;
		public string desc;
		public int direction;
		public string resolve;
	}
}

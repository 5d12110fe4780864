/*
 * Plain data row for a wing send entry: condition, reward texts and wing id.
 */
namespace com.game.data
{
	public class SysWingSendVo
	{
		public uint unikey;
		public int id;
		public string condition;
		public string reward;
		public string title;
		public string reward_explain;
		public string receive_explain;
		public int wing_id;
	}
}

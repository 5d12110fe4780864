/*
 * Plain data row of unlock order, type, value, reward and prompt.
 */
namespace com.game.data
{
	public class SysZifuUnlockVo
	{
		public uint unikey;
		public int order;
		public int type;
		public int value;
		public string reward;
        public string prompt;
	}
}

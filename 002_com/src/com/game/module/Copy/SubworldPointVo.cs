/*
 * Field-only record for one subworld point: its id, position, name and box and unlock flags.
 */
namespace Com.Game.Module.Copy
{
	public class SubworldPointVo
	{
		public uint subworldId;

		public int x;

		public int y;

		public bool hasBox;

		public bool unLock;

		public string name;

		public SubworldPointVo()
		{
		}
	}
}

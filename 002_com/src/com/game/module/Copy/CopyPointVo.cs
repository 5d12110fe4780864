/*
 * Minimal record of a point's id, icon and name.
 */
namespace Com.Game.Module.Copy
{
	public class CopyPointVo
	{
		public uint id;

		public string icon;

		public string name;

		public CopyPointVo()
		{
		}
	}
}

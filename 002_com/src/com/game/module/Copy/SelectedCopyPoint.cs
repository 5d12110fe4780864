/*
 * Records the selected map id, its copy type and a first-time flag.
 */
namespace Com.Game.Module.Copy
{
	public class SelectedCopyPoint
	{
		public uint mapId;

		public int copyType;

		public bool isFirst;

		public SelectedCopyPoint()
		{
		}
	}
}

/*
 * Records the selected subworld id with its first-time and passed flags.
 */
namespace Com.Game.Module.Copy
{
	public class SelectedSubworldInfo
	{
		public uint subworldId;

		public bool isFirst;

		public bool isPassed;

		public SelectedSubworldInfo()
		{
		}
	}
}

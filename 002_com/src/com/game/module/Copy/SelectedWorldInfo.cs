/*
 * Records the selected world by its id and name.
 */
namespace Com.Game.Module.Copy
{
	public class SelectedWorldInfo
	{
		public uint worldId;

		public string name;

		public SelectedWorldInfo()
		{
		}
	}
}

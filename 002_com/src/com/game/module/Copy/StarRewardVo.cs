/*
 * Pairs a group id and map id with a grade and an IsGetReward flag.
 */
namespace Com.Game.Module.Copy
{
	public class StarRewardVo
	{
		public uint groupId;

		public uint mapId;

		public ushort grade;

		public bool IsGetReward;

		public StarRewardVo()
		{
		}
	}
}

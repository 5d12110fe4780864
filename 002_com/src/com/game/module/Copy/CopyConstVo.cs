/*
 * Holds two shared integer constants, 0 and 3, for the copy module.
 */
namespace Com.Game.Module.Copy
{
	public class CopyConstVo
	{
		public const int WORLD_POINT_NAME_COVER_ICON = 0;
		public const int GET_REWARD_NEED_STAR_NUM = 3;

		public CopyConstVo()
		{
		}
	}
}

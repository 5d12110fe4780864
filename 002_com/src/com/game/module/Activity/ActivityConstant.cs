/*
 * Integer identifiers for the login, level, online-time, combat-power, binding and invitation
 * reward activities.
 */
namespace com.game.module.Activity
{
	public class ActivityConstant
	{
		public const int LOGIN_REWARD = 1000120;
		public const int LEVEL_REWARD = 1000003;
		public const int ONLINE_REWARD = 1000004;
		public const int ZHANLI_REWARD = 1000005;
		public const int BIND_REWARD = 1000006;
		public const int FBINVITE_REWARD = 1000010;
	}
}

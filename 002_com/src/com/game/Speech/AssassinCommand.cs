/*
 * Fixes the role name "Assassin" that every assassin voice command inherits through roleType.
 */
namespace Com.Game.Speech
{
	public class AssassinCommand : BaseCommand
	{
		public AssassinCommand()
		{
		}
		protected override string roleType
		{
			get
			{
				return "Assassin";
			}
		}
	}
}

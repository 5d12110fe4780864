/*
 * Assassin win line with zero cd and probability 100, carrying two clip ids.
 */
namespace Com.Game.Speech
{
	public class AssassinWinCommand : AssassinCommand
	{
		public AssassinWinCommand()
		{
		}
		protected override void InitData()
		{
			this.cd = 0f;
			this.probability = 100;
			base.soundList.Add("30012");
			base.soundList.Add("30013");
		}
	}
}

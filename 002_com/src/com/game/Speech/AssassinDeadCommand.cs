/*
 * The death line has one clip id, zero cd and probability 100.
 */
namespace Com.Game.Speech
{
	public class AssassinDeadCommand : AssassinCommand
	{
		public AssassinDeadCommand()
		{
		}
		protected override void InitData()
		{
			this.cd = 0f;
			this.probability = 100;
			base.soundList.Add("30018");
		}
	}
}

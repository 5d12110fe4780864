/*
 * The failed clearance event has one clip id, zero cd and probability 100.
 */
namespace Com.Game.Speech
{
	public class AssassinClearanceFailedCommand : AssassinCommand
	{
		public AssassinClearanceFailedCommand()
		{
		}
		protected override void InitData()
		{
			this.cd = 0f;
			this.probability = 100;
			base.soundList.Add("30014");
		}
	}
}

/*
 * Gives the assassin stage-entry line the longest cd in this set, 60, with probability 60 and
 * three clip ids.
 */
namespace Com.Game.Speech
{
	public class AssassinEnterCopyCommand : AssassinCommand
	{
		public AssassinEnterCopyCommand()
		{
		}
		protected override void InitData()
		{
			this.cd = 60f;
			this.probability = 60;
			base.soundList.Add("30001");
			base.soundList.Add("30002");
			base.soundList.Add("30003");
		}
	}
}

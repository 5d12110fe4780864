/*
 * Configures the big-reward voice event with zero cd, probability 100 and two clip ids.
 */
namespace Com.Game.Speech
{
	public class MagicGetBigRewardCommand : MagicCommand
	{
		public MagicGetBigRewardCommand()
		{
		}
		protected override void InitData()
		{
			this.cd = 0f;
			this.probability = 100;
			base.soundList.Add("20020");
			base.soundList.Add("20021");
		}
	}
}

/*
 * First normal-attack step: zero cd, probability 100 and two clip ids; the four attack commands
 * use consecutive ids.
 */
namespace Com.Game.Speech
{
	public class AssassinNormalAttack1Command : AssassinCommand
	{
		public AssassinNormalAttack1Command()
		{
		}
		protected override void InitData()
		{
			this.cd = 0f;
			this.probability = 100;
			base.soundList.Add("30019");
			base.soundList.Add("30020");
		}
	}
}

/*
 * Second attack step continues the id run after step one, again with zero cd and probability 100.
 */
namespace Com.Game.Speech
{
	public class AssassinNormalAttack2Command : AssassinCommand
	{
		public AssassinNormalAttack2Command()
		{
		}
		protected override void InitData()
		{
			this.cd = 0f;
			this.probability = 100;
			base.soundList.Add("30021");
			base.soundList.Add("30022");
		}
	}
}

/*
 * Fourth attack step ends the attack id run with two clips, zero cd and probability 100.
 */
namespace Com.Game.Speech
{
	public class AssassinNormalAttack4Command : AssassinCommand
	{
		public AssassinNormalAttack4Command()
		{
		}
		protected override void InitData()
		{
			this.cd = 0f;
			this.probability = 100;
			base.soundList.Add("30024");
			base.soundList.Add("30025");
		}
	}
}

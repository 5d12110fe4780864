/*
 * For the Monster0to4 case, InitData sets cd 30 and probability 50 with two clip ids.
 */
namespace Com.Game.Speech
{
	public class AssassinAttackedAndMonster0to4Command : AssassinCommand
	{
		public AssassinAttackedAndMonster0to4Command()
		{
		}
		protected override void InitData()
		{
			this.cd = 30f;
			this.probability = 50;
			base.soundList.Add("30004");
			base.soundList.Add("30005");
		}
	}
}

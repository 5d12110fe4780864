/*
 * The third attack step has only one clip id, with zero cd and probability 100.
 */
namespace Com.Game.Speech
{
	public class AssassinNormalAttack3Command : AssassinCommand
	{
		public AssassinNormalAttack3Command()
		{
		}
		protected override void InitData()
		{
			this.cd = 0f;
			this.probability = 100;
			base.soundList.Add("30023");
		}
	}
}

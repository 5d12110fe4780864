/*
 * Skill 4 has the lowest skill probability, 50, with cd 30 and one clip id.
 */
namespace Com.Game.Speech
{
	public class AssassinSkill4Command : AssassinCommand
	{
		public AssassinSkill4Command()
		{
		}
		protected override void InitData()
		{
			this.cd = 30f;
			this.probability = 50;
			base.soundList.Add("30029");
		}
	}
}

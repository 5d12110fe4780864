/*
 * Skill 1 line: cd 30, probability 60 and one clip id.
 */
namespace Com.Game.Speech
{
	public class AssassinSkill1Command : AssassinCommand
	{
		public AssassinSkill1Command()
		{
		}
		protected override void InitData()
		{
			this.cd = 30f;
			this.probability = 60;
			base.soundList.Add("30026");
		}
	}
}

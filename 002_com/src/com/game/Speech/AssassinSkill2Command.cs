/*
 * Skill 2 has the highest skill probability, 80, with cd 30 and two clips.
 */
namespace Com.Game.Speech
{
	public class AssassinSkill2Command : AssassinCommand
	{
		public AssassinSkill2Command()
		{
		}
		protected override void InitData()
		{
			this.cd = 30f;
			this.probability = 80;
			base.soundList.Add("30027");
			base.soundList.Add("30028");
		}
	}
}

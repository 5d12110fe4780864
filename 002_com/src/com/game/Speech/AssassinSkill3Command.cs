/*
 * Skill 3 uses cd 30 and probability 60, and its two clip ids come after skill 4's id.
 */
namespace Com.Game.Speech
{
	public class AssassinSkill3Command : AssassinCommand
	{
		public AssassinSkill3Command()
		{
		}
		protected override void InitData()
		{
			this.cd = 30f;
			this.probability = 60;
			base.soundList.Add("30030");
			base.soundList.Add("30031");
		}
	}
}

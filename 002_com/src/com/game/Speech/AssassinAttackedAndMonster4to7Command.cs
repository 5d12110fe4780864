/*
 * Compared with the Monster0to4 case, this one has a shorter cd (10 against 30) and a lower
 * probability (20 against 50), with two clips.
 */
namespace Com.Game.Speech
{
	public class AssassinAttackedAndMonster4to7Command : AssassinCommand
	{
		public AssassinAttackedAndMonster4to7Command()
		{
		}
		protected override void InitData()
		{
			this.cd = 10f;
			this.probability = 20;
			base.soundList.Add("30006");
			base.soundList.Add("30007");
		}
	}
}

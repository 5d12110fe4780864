/*
 * Boss-kill line with zero cd and probability 100, holding four clip ids in its list.
 */
namespace Com.Game.Speech
{
	public class AssassinKillBossCommand : AssassinCommand
	{
		public AssassinKillBossCommand()
		{
		}
		protected override void InitData()
		{
			this.cd = 0f;
			this.probability = 100;
			base.soundList.Add("30008");
			base.soundList.Add("30009");
			base.soundList.Add("30010");
			base.soundList.Add("30011");
		}
	}
}

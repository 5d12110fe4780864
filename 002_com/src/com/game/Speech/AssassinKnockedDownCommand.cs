/*
 * The knocked-down line keeps zero cd and probability 100 and lists three clip ids.
 */
namespace Com.Game.Speech
{
	public class AssassinKnockedDownCommand : AssassinCommand
	{
		public AssassinKnockedDownCommand()
		{
		}
		protected override void InitData()
		{
			this.cd = 0f;
			this.probability = 100;
			base.soundList.Add("30015");
			base.soundList.Add("30016");
			base.soundList.Add("30017");
		}
	}
}

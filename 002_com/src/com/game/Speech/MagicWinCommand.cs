/*
 * Gives the magic-role win event zero cd, probability 100 and a single clip id.
 */
namespace Com.Game.Speech
{
	public class MagicWinCommand : MagicCommand
	{
		public MagicWinCommand()
		{
		}
		protected override void InitData()
		{
			this.cd = 0f;
			this.probability = 100;
			base.soundList.Add("20022");
		}
	}
}

/*
 * Gives this magic-role event zero cd and probability 100, and adds five clip ids to soundList in
 * the order shown.
 */
namespace Com.Game.Speech
{
	public class MagicBeautiCryCommand : MagicCommand
	{
		public MagicBeautiCryCommand()
		{
		}
		protected override void InitData()
		{
			this.cd = 0f;
			this.probability = 100;
			base.soundList.Add("20003");
			base.soundList.Add("20004");
			base.soundList.Add("20005");
			base.soundList.Add("20006");
			base.soundList.Add("20007");
		}
	}
}

/*
 * Declares an empty class whose only member is a default constructor.
 */
namespace Com.Game.Moduel.TweenManager
{
	public class TweenManager
	{
		public TweenManager()
		{
		}
	}
}

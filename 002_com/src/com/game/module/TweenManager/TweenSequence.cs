/*
 * Declares an empty class with a default constructor and no state.
 */
namespace Com.Game.Module.TweenManager
{
	public class TweenSequence
	{
		public TweenSequence()
		{
		}
	}
}

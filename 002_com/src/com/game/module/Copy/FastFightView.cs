/*
 * The sweep (fast fight) view of a copy. lockItemId is the item that a view sending the player to
 * the copy wants from it.
 */
using com.game.module.test;

namespace Com.Game.Module.Copy
{
    public class FastFightView : BaseView<FastFightView>
    {
        public static uint lockItemId;

        public override string url
        {
            get { return "UI/Copy/FastFightView.assetbundle"; }
        }
    }
}

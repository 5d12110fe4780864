/*
 * Registers no message handlers, because its listener hook is empty.
 */
using com.game.module.test;

namespace Com.Game.Module.Treasure
{
    public class TreasureControl : BaseControl<TreasureControl>
    {
        protected override void NetListener()
        {
        }
    }
}

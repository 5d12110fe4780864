/*
 * Registers no server command handlers; its NetListener is empty.
 */
using com.game.module.test;

namespace Com.Game.Module.GoldHit
{
    public class GoldHitControl : BaseControl<GoldHitControl>
    {
        protected override void NetListener()
        {
        }
    }
}

/*
 * Registers no server command handlers; its NetListener is left empty.
 */
using com.game.module.test;

namespace Com.Game.Module.GoldSilverIsland
{
    public class GoldSilverIslandControl : BaseControl<GoldSilverIslandControl>
    {
        protected override void NetListener()
        {
        }
    }
}

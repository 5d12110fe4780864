/*
 * Registers no network handlers: its NetListener override is empty.
 */
using com.game.module.test;

namespace Com.Game.Module.LuckWand
{
    public class LuckWandControl : BaseControl<LuckWandControl>
    {
        protected override void NetListener()
        {
        }
    }
}

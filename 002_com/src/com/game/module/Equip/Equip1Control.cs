/*
 * Registers no network handlers, because NetListener is empty.
 */
using com.game.module.test;

namespace Com.Game.Module.Equip
{
    public class Equip1Control : BaseControl<Equip1Control>
    {
        protected override void NetListener()
        {
        }
    }
}

/*
 * Holds no data; StartTips only raises UPDATE_TIPS for the mode's listeners.
 */
using com.game.module.test;

namespace Com.Game.Module.GoldHit
{
    public class GoldHitMode : BaseMode<GoldHitMode>
    {
        public readonly int UPDATE_TIPS = 1;

        public void StartTips()
        {
            DataUpdate(UPDATE_TIPS);
        }
    }
}

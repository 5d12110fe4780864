/*
 * Holds no data of its own; StartTips just raises UPDATE_TIPS for listeners.
 */
using com.game.module.test;

namespace Com.Game.Module.GoldSilverIsland
{
    public class GoldSilverIslandMode : BaseMode<GoldSilverIslandMode>
    {
        public readonly int UPDATE_TIPS = 1;

        public void StartTips()
        {
            DataUpdate(UPDATE_TIPS);
        }
    }
}

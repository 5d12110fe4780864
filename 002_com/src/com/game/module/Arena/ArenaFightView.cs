using com.game.module.test;

namespace Com.Game.Module.Arena
{
    /// <summary>
    /// The fight overlay of the arena and of ShenMoDian's challenges, a panel inside the battle view.
    /// </summary>
    public class ArenaFightView : BaseView<ArenaFightView>
    {
        public override ViewLayer layerType
        {
            get { return ViewLayer.NoneLayer; }
        }
    }
}

using com.game.module.test;

namespace Com.Game.Module.Arena
{
    public class ArenaView : BaseView<ArenaView>
    {
        public override string url
        {
            get { return "UI/Arena/ArenaView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public void OpenArenaMainView()
        {
            Singleton<ArenaMode>.Instance.SetNewBeChallenged(0);
            OpenView();
        }
    }
}

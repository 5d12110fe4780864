using System.IO;
using com.game;
using com.game.module.test;

namespace Com.Game.Module.GoldBox
{
    public class GoldBoxView : BaseView<GoldBoxView>
    {
        public override string url
        {
            get { return "UI/GoldBox/GoldBoxView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        protected override void HandleAfterOpenView()
        {
            AppNet.gameNet.send(new MemoryStream(), 3, 42);
        }
    }
}

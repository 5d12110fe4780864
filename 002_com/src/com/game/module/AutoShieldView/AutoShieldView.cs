/*
 * A view with no behaviour of its own beyond its UI bundle and its place on the top layer.
 */
using com.game.module.test;

namespace Com.Game.Module.AutoShieldView
{
    public class AutoShieldView : BaseView<AutoShieldView>
    {
        public override string url
        {
            get { return "UI/AutoShield/AutoShieldView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }
    }
}

using com.game.module.test;

namespace com.game.module.NpcDialog
{
    public class NpcDialogView : BaseView<NpcDialogView>
    {
        public static bool needAutoOpenFun;

        public override string url
        {
            get { return "UI/NpcDialog/NpcDialogView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }
    }
}

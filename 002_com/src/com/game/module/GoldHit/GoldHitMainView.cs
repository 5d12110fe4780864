/*
 * Shows the gold hit result panel, with its "fail" part visible only after a loss.
 */
using com.game.module.test;

namespace Com.Game.Module.GoldHit
{
    public class GoldHitMainView : BaseView<GoldHitMainView>
    {
        private bool isWin;

        public override string url
        {
            get { return "UI/GoldHit/GoldHitMainView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public void OpenFailPannel(bool isWin)
        {
            // Stored before OpenView so that HandleAfterOpenView, run on opening, reads this
            // result.
            this.isWin = isWin;
            OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            FindChild("fail").SetActive(!isWin);
        }
    }
}

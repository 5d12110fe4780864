/*
 * Keeps a top-layer mask open for one owner GameObject, and only that owner can close it through
 * CloseView(go). Each open starts a 10-second timer that closes the mask. openSeq is incremented
 * on every open, so a timer left over from an earlier open sees a different value and does
 * nothing.
 */
using UnityEngine;
using com.game.module.test;

namespace Com.Game.Module.Waiting
{
    public class TopMaskView : BaseView<TopMaskView>{
        private GameObject maskPanel;
        private int openSeq;
        public override string url
        {
            get { return "UI/Waiting/TopMaskView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        public override bool isDestroy {
            get { return false;}
        }
        public void OpenView(GameObject go) {
            maskPanel = go;
            OpenView();
        }
        protected override void HandleAfterOpenView()
        {
            //超过10s就自动取消
            int seq = ++openSeq;
            vp_Timer.In(10f, delegate() { if (seq == openSeq) CloseView(); }); 
        }
        public void CloseView(GameObject go) {
            if (maskPanel == go)
            {
                CloseView();
            }
        }
        protected override void HandleBeforeCloseView()
        {
            maskPanel = null;
        }

    }
}

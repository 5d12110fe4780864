/*
 * Empty view template built on BaseView: it gives an empty resource url, marks the view for
 * destruction, places it on the middle layer and leaves the init, open, close and destroy hooks
 * blank.
 */
using UnityEngine;

namespace com.game.module.test
{
    public class TemplateBaseView : BaseView<TemplateBaseView>
    {
        public override string url { get { return string.Empty; } }
        public override bool isDestroy { get { return true; } }
        public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }

        public override void CloseView()
        {
            base.CloseView();
        }

        protected override void Init()
        {

        }

        protected override void HandleAfterOpenView()
        {

        }

        protected override void HandleBeforeCloseView()
        {

        }

        public override void Destroy()
        {
        }

    }
}

/*
 * A high-layer window that shows an announcement's title and content. ShowWindow stores both
 * strings before opening the view, and HandleAfterOpenView copies them into the labels, so the
 * text shown is the text given to ShowWindow.
 */
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.UpdateAnnounce
{
    public class UpdateAnnounceView : BaseView<UpdateAnnounceView>
    {
        private string title = string.Empty;
        private string content = string.Empty;

        public override string url
        {
            get { return "UI/UpdateAnnounce/UpdateAnnounceView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.HighLayer; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate(GameObject go) { CloseView(); };
        }

        protected override void HandleAfterOpenView()
        {
            FindInChild<UILabel>("title").text = title;
            FindInChild<UILabel>("content").text = content;
        }

        public void ShowWindow(string title, string content)
        {
            this.title = title;
            this.content = content;
            OpenView();
        }
    }
}

/*
 * Hosts CopyPointView in its CopyPointView child and opens it either at a copy id or at a
 * difficulty. OpenView stores both before the base open so HandleAfterOpenView can choose between
 * them.
 */
using com.game.module.test;

namespace Com.Game.Module.Copy
{
    /// <summary>
    /// 副本界面：挂 CopyPointView，按副本编号或难度打开。
    /// </summary>
    public class CopyView : BaseView<CopyView>
    {
        private uint openCopyId;
        private CopyType openType;

        public override string url
        {
            get { return "UI/Copy/CopyView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public void OpenView(uint copyId, CopyType type)
        {
            openCopyId = copyId;
            openType = type;
            OpenView();
        }

        protected override void Init()
        {
            Singleton<CopyPointView>.Instance.gameObject = FindChild("CopyPointView");
        }

        protected override void HandleAfterOpenView()
        {
            // A nonzero copy id takes priority over the type.
            if (openCopyId != 0)
            {
                Singleton<CopyPointView>.Instance.show(openCopyId);
            }
            else
            {
                Singleton<CopyPointView>.Instance.show(openType);
            }
        }

        protected override void HandleBeforeCloseView()
        {
            // Closing also closes the detail and point views, so neither stays open without this
            // host.
            Singleton<CopyDetailView>.Instance.CloseView();
            Singleton<CopyPointView>.Instance.CloseView();
        }
    }
}

using com.game.module.test;

namespace com.game.module.Mail
{
    public class MailView : BaseView<MailView>
    {
        public override string url
        {
            get { return "UI/Mail/MailView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        protected override void HandleAfterOpenView()
        {
            Singleton<MailMode>.Instance.ShowMainViewSmallIconTips = false;
            Singleton<MailMode>.Instance.GetBoxList();
        }
    }
}

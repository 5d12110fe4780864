/*
 * Opens the confirm dialogs: ConfirmView, or ConfirmView2 for the forms ending in 2, whose
 * checkbox lets the player skip that cmd's dialog for the rest of the session. An empty button
 * text stands for the usual OK or cancel word.
 */
using com.game.module.test;

namespace com.game.Public.Confirm
{
    /// <summary>
    /// Keeps the last opened dialog in CurrentConfirmView. ConfirmView.Show sets it, and
    /// ConfirmView.CloseView clears it only while it still points at the closing view, so closing
    /// an older dialog leaves a newer one current.
    /// </summary>
    public class ConfirmMgr : Singleton<ConfirmMgr>
    {
        public ConfirmView CurrentConfirmView;

        /// <summary>
        /// Shows the cancel button and hides the close button. A null cancelCallback makes cancel
        /// just close the dialog, and an empty okText or cancelText falls back to the
        /// LanguageManager words ConfirmView.Ok and ConfirmView.Cancel.
        /// </summary>
        public ConfirmView ShowCommonAlert(string tips, string cmd, ClickCallback okCallback, string okText, ClickCallback cancelCallback = null, string cancelText = "")
        {
            return Show(new ConfirmView(), tips, cmd, okCallback, okText, cancelCallback, cancelText, true, false);
        }

        public ConfirmView ShowCommonAlert2(string tips, string cmd, ClickCallback okCallback, string okText, ClickCallback cancelCallback = null, string cancelText = "")
        {
            return Show(new ConfirmView2(), tips, cmd, okCallback, okText, cancelCallback, cancelText, true, false);
        }

        /// <summary>
        /// With no cancel, AdjustButtons hides the other two buttons and moves OK to x 0, so OK is
        /// the only way out.
        /// </summary>
        public ConfirmView ShowOkAlert(string tips, string cmd, ClickCallback okCallback, string okText)
        {
            return Show(new ConfirmView(), tips, cmd, okCallback, okText, null, string.Empty, false, false);
        }

        /// <summary>
        /// Like ShowOkAlert, but the close button is shown; closing calls no callback.
        /// </summary>
        public ConfirmView ShowOkAlertClose2(string tips, string cmd, ClickCallback okCallback, string okText)
        {
            return Show(new ConfirmView2(), tips, cmd, okCallback, okText, null, string.Empty, false, true);
        }

        public ConfirmView ShowOkCancelAlert(string tips, string cmd = "OK_CANCEL", ClickCallback okCallback = null, NGUIText.Alignment alignment = NGUIText.Alignment.Automatic)
        {
            ConfirmView view = new ConfirmView();
            // alignment must be set before Show, because UpdateInfo reads it when the view is
            // created, which happens inside Show when the prefab is already loaded.
            view.alignment = alignment;
            return Show(view, tips, cmd, okCallback, string.Empty, null, string.Empty, true, false);
        }

        public ConfirmView ShowOkCancelAlert2(string tips, string cmd, ClickCallback okCallback)
        {
            return Show(new ConfirmView2(), tips, cmd, okCallback, string.Empty, null, string.Empty, true, false);
        }

        /// <summary>
        /// Same settings as ShowCommonAlert, but okText defaults to empty and so to the usual OK
        /// word.
        /// </summary>
        public ConfirmView ShowSelectOneAlert(string tips, string cmd, ClickCallback okCallback, string okText = "", ClickCallback cancelCallback = null, string cancelText = "")
        {
            return Show(new ConfirmView(), tips, cmd, okCallback, okText, cancelCallback, cancelText, true, false);
        }

        public ConfirmView ShowSelectOneAlert2(string tips, string cmd, ClickCallback okCallback)
        {
            return Show(new ConfirmView2(), tips, cmd, okCallback, string.Empty, null, string.Empty, true, false);
        }

        /// <summary>
        /// Fills every field before view.Show, since CreateView reads them either at once or later
        /// in the asset load callback. The view is returned even while its prefab is still loading,
        /// and its gameObject stays null until then.
        /// </summary>
        private ConfirmView Show(ConfirmView view, string tips, string cmd, ClickCallback okCallback, string okText, ClickCallback cancelCallback, string cancelText, bool hasCancel, bool hasClose)
        {
            view.tips = tips;
            view.cmd = cmd;
            view.okClickedCallback = okCallback;
            view.okText = okText;
            view.cancelClickedCallback = cancelCallback;
            view.cancelText = cancelText;
            view.hasCancel = hasCancel;
            view.hasClose = hasClose;
            return view.Show();
        }
    }
}

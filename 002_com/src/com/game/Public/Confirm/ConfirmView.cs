/*
 * A dialog with a text and an OK button, and a cancel or a close button when asked for; each
 * opening builds a new copy of the prefab under ViewTree.go, which closing destroys. Pressing a
 * button closes the dialog and then calls that button's callback. A guide waiting in
 * AfterOpenViewGuideDelegate gets the dialog on the viewport layer once, then it is cleared.
 */
using com.game.manager;
using com.game.module;
using com.game.module.test;
using UnityEngine;

namespace com.game.Public.Confirm
{
    /// <summary>
    /// Holds its settings in fields that ConfirmMgr fills before Show. The virtual steps Init,
    /// UpdateInfo, OkOnClick, OpenView, LoadView, CreateView and CloseView are the points where
    /// subclasses such as ConfirmView2 can hook in.
    /// </summary>
    public class ConfirmView
    {
        /// <summary>
        /// Static, so it is taken by whichever dialog is created next, and CreateView clears it
        /// after calling it.
        /// </summary>
        public static OpenViewGuideDelegate AfterOpenViewGuideDelegate;
        /// <summary>
        /// Static and shared by every dialog: the first opening loads it, and later openings build
        /// from it at once.
        /// </summary>
        protected static GameObject viewPrefab;

        public GameObject gameObject;
        public Button btnOk;
        public UILabel labTips;
        private Button btnCancel;
        private Button btnClose;

        internal string tips;
        internal string okText;
        internal string cancelText;
        internal bool hasCancel;
        internal bool hasClose;
        internal NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;
        internal ClickCallback cancelClickedCallback;
        protected internal string cmd;
        protected internal ClickCallback okClickedCallback;

        protected static string url
        {
            get { return "UI/Confirm/ConfirmView.assetbundle"; }
        }

        protected virtual void Init()
        {
            // The child paths under tanchuang1 must match the prefab. Each onClick is assigned
            // with =, which replaces any earlier handler on that button.
            labTips = NGUITools.FindInChild<UILabel>(gameObject, "tanchuang1/tips");
            btnOk = NGUITools.FindInChild<Button>(gameObject, "tanchuang1/btn_ok");
            btnCancel = NGUITools.FindInChild<Button>(gameObject, "tanchuang1/btn_cancel");
            btnClose = NGUITools.FindInChild<Button>(gameObject, "tanchuang1/btn_close");
            btnOk.onClick = OkOnClick;
            btnCancel.onClick = CancelOnClick;
            btnClose.onClick = CloseOnClick;
        }

        protected virtual void UpdateInfo()
        {
            labTips.text = tips;
            labTips.alignment = alignment;
            NGUITools.FindInChild<UILabel>(btnOk.gameObject, "label").text = string.IsNullOrEmpty(okText) ? LanguageManager.GetWord("ConfirmView.Ok") : okText;
            // The cancel label is filled even when hasCancel hides the button.
            NGUITools.FindInChild<UILabel>(btnCancel.gameObject, "label").text = string.IsNullOrEmpty(cancelText) ? LanguageManager.GetWord("ConfirmView.Cancel") : cancelText;
        }

        /// <summary>A dialog without cancel shows its OK button in the middle.</summary>
        protected void AdjustButtons()
        {
            btnCancel.gameObject.SetActive(hasCancel);
            btnClose.gameObject.SetActive(hasClose);
            if (!hasCancel)
            {
                Vector3 pos = btnOk.transform.localPosition;
                // Only x changes: for example, an OK button at (120, -80, 0) moves to (0, -80, 0).
                // hasClose does not affect where OK sits.
                btnOk.transform.localPosition = new Vector3(0f, pos.y, pos.z);
            }
        }

        protected virtual void OkOnClick(GameObject go)
        {
            ClickCallback callback = okClickedCallback;
            // The callback runs after CloseView, so a dialog it opens becomes CurrentConfirmView
            // and stays current.
            CloseView();
            if (callback != null)
            {
                callback();
            }
        }

        private void CancelOnClick(GameObject go)
        {
            ClickCallback callback = cancelClickedCallback;
            CloseView();
            if (callback != null)
            {
                callback();
            }
        }

        private void CloseOnClick(GameObject go)
        {
            // The close button calls neither the OK callback nor the cancel callback.
            CloseView();
        }

        internal ConfirmView Show()
        {
            // Set before opening, so the view counts as current even while its prefab is still
            // loading.
            ConfirmMgr.Instance.CurrentConfirmView = this;
            OpenView();
            return this;
        }

        protected virtual void OpenView()
        {
            LoadView();
        }

        protected virtual void LoadView()
        {
            if (viewPrefab == null)
            {
                AssetManager.Instance.LoadAsset<GameObject>(url, LoadViewCallBack);
            }
            else
            {
                CreateView();
            }
        }

        protected virtual void LoadViewCallBack(GameObject prefab)
        {
            // On a failed load no dialog is built and viewPrefab stays null, so the next opening
            // tries the load again.
            if (prefab == null)
            {
                return;
            }
            viewPrefab = prefab;
            CreateView();
        }

        protected virtual void CreateView()
        {
            gameObject = NGUITools.AddChild(ViewTree.go, viewPrefab);
            // Init must run before UpdateInfo and AdjustButtons, which use the label and buttons
            // it finds.
            Init();
            UpdateInfo();
            AdjustButtons();
            if (AfterOpenViewGuideDelegate != null)
            {
                // The layer is set before the guide runs, so the guide sees the dialog on
                // Viewport; without a guide the dialog goes on TopUI.
                SetToLayerViewport();
                AfterOpenViewGuideDelegate();
                AfterOpenViewGuideDelegate = null;
            }
            else
            {
                SetToLayerTopUI();
            }
        }

        protected void SetToLayerViewport()
        {
            NGUITools.SetLayer(gameObject, LayerMask.NameToLayer("Viewport"));
        }

        protected void SetToLayerTopUI()
        {
            NGUITools.SetLayer(gameObject, LayerMask.NameToLayer("TopUI"));
        }

        public virtual void CloseView()
        {
            if (ConfirmMgr.Instance.CurrentConfirmView == this)
            {
                ConfirmMgr.Instance.CurrentConfirmView = null;
            }
            // Before the prefab has loaded, gameObject is null and nothing is destroyed. After
            // Destroy, Unity compares the object as null, so a second CloseView does nothing here.
            if (gameObject != null)
            {
                Object.Destroy(gameObject);
            }
        }
    }
}

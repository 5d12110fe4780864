/*
 * Shows one shared rules popup through the static instance. ShowWindow stores a title, either
 * literal text or a panel id, and a close callback. OpenView then either loads the prefab once,
 * caching it in a static field, or reactivates the existing object. UpdateInfo fills the label
 * from the text or from the panel's SysGuideLimitVo rules, sizes the background and moves
 * everything onto the TopUI layer. Closing clears the text and title, hides the object and runs
 * the callback once.
 */
namespace com.game.Public.Rules
{
    using com.game.data;
    using com.game.manager;
    using com.game.module;
    using UnityEngine;

    public class RulesView
    {
        protected static GameObject viewPrefab;
        protected GameObject gameObject;
        protected Button btnClose;
        protected UILabel labTips;
        protected UILabel labTitle;
        private UISprite bg;
        private UIScrollView tipScrollview;
        public static RulesView instance = new RulesView();
        private UIPanel scrollPanel;
        /// <summary>
        /// The scroll clip offset and position are captured at Init and restored on each reopening,
        /// so every opening starts at the initial scroll.
        /// </summary>
        private Vector2 Initpos = Vector2.zero;
        private Vector3 InitScrollPos = Vector3.zero;

        protected virtual void CloseView()
        {
            // Text is cleared so a later ShowWindow with only a panel id uses the table rules
            // instead of stale text; the callback is nulled after running so it fires once.
            this.Text = null;
            this.Title = null;
            this.gameObject.SetActive(false);
            if (this.ViewClosedCallback != null)
            {
                this.ViewClosedCallback();
                this.ViewClosedCallback = null;
            }
        }

        protected void CloseOnClick(GameObject go)
        {
            this.CloseView();
        }

        protected virtual void CreateView()
        {
            // The instance creates its object under ViewTree.go from the shared prefab.
            this.gameObject = NGUITools.AddChild(ViewTree.go, viewPrefab);
            this.gameObject.SetActive(true);
            this.Init();
        }

        protected virtual void Init()
        {
            UIPanel component = this.gameObject.GetComponent<UIPanel>();
            // A fixed large depth keeps the popup's panel above others.
            component.depth = 0xea61;
            this.btnClose = NGUITools.FindInChild<Button>(this.gameObject, "btn_close");
            this.labTips = NGUITools.FindInChild<UILabel>(this.gameObject, "tip/tip");
            this.labTitle = NGUITools.FindInChild<UILabel>(this.gameObject, "title_bg/title");
            this.bg = NGUITools.FindInChild<UISprite>(this.gameObject, "bg");
            this.tipScrollview = NGUITools.FindInChild<UIScrollView>(this.gameObject, "tip");
            this.scrollPanel = this.tipScrollview.GetComponent<UIPanel>();
            this.Initpos = this.scrollPanel.clipOffset;
            this.InitScrollPos = this.tipScrollview.gameObject.transform.position;
            this.btnClose.onClick = new UIWidgetContainer.VoidDelegate(this.CloseOnClick);
            this.UpdateInfo();
        }

        protected virtual void LoadView()
        {
            if (viewPrefab == null)
            {
                // The first opening loads the prefab asynchronously, and CreateView runs in the
                // callback.
                AssetManager.Instance.LoadAsset<GameObject>(url, new LoadAssetFinish<GameObject>(this.LoadViewCallBack), null, true, true);
            }
            else
            {
                this.CreateView();
            }
        }

        protected virtual void LoadViewCallBack(GameObject prefab)
        {
            // The check keeps a single cached prefab even if more loads complete; the layer is set
            // either way.
            if (viewPrefab == null)
            {
                viewPrefab = prefab;
                this.CreateView();
            }
            this.SetToLayerTopUI();
        }

        protected virtual void OpenView()
        {
            // No object yet means this is the first opening; otherwise the existing object is
            // reused, its scroll is reset and its content is refreshed.
            if (this.gameObject == null)
            {
                this.LoadView();
            }
            else
            {
                this.gameObject.SetActive(true);
                this.scrollPanel.clipOffset = this.Initpos;
                this.tipScrollview.gameObject.transform.position = this.InitScrollPos;
                this.UpdateInfo();
            }
        }

        protected void SetToLayerTopUI()
        {
            NGUITools.SetLayer(this.gameObject, LayerMask.NameToLayer("TopUI"));
        }

        public void ShowWindow(string title, string content, ClosedCallback callback = null)
        {
            this.Title = title;
            this.Text = content;
            this.ViewClosedCallback = callback;
            this.OpenView();
        }

        public void ShowWindow(string title, int panel, ClosedCallback callback = null)
        {
            this.Title = title;
            this.PanelId = panel;
            this.ViewClosedCallback = callback;
            this.OpenView();
        }

        public void ShowWindow(int panel, ClosedCallback callback = null)
        {
            this.PanelId = panel;
            this.ViewClosedCallback = callback;
            this.OpenView();
        }

        protected void UpdateInfo()
        {
            this.labTips.text = string.Empty;
            // Null or empty Text selects the table path: the rules for PanelId are used, skipped
            // when the entry is missing or equals "0", with a localized default title when Title
            // is empty.
            if ((this.Text == null) || (this.Text.Length == 0))
            {
                SysGuideLimitVo dataById = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>((uint) this.PanelId);
                if ((dataById != null) && (dataById.rules != "0"))
                {
                    this.labTips.text = dataById.rules;
                }
                if (string.IsNullOrEmpty(this.Title))
                {
                    this.labTitle.text = LanguageManager.GetWord("RulesView_100");
                }
                else
                {
                    this.labTitle.text = this.Title;
                }
            }
            else
            {
                // With literal text, Title is used as given.
                this.labTips.text = this.Text;
                this.labTitle.text = this.Title;
            }
            // The background is 170 taller than the text, capped at 500; e.g. text of 200 gives
            // 370, and text of 400 gives 500.
            this.bg.height = (this.labTips.height + 170) >= 500 ? 500 : (this.labTips.height + 170);
            this.SetToLayerTopUI();
        }

        protected static string url
        {
            get
            {
                return "UI/Rules/RulesView.assetbundle";
            }
        }

        /// <summary>
        /// visible is false before the prefab has been created, and setting it then has no effect.
        /// </summary>
        public bool visible
        {
            get
            {
                if (null != this.gameObject)
                {
                    return this.gameObject.activeSelf;
                }
                return false;
            }
            set
            {
                if (null != this.gameObject)
                {
                    this.gameObject.SetActive(value);
                }
            }
        }

        public int PanelId { get; set; }

        public string Title { get; set; }

        public string Text { get; set; }

        public ClosedCallback ViewClosedCallback { get; set; }
    }
}

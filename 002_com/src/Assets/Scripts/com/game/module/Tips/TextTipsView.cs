/*
 * Shows a plain-text tooltip. openView stores the text, popup rule and click position and then
 * opens the view. HandleAfterOpenView puts the text in the label, shows the close button only
 * under the manual rule, and starts a coroutine. The coroutine waits once, then pins the close
 * button to the background's corner and calls SelfAdaptive. The background sprite under the
 * content label gives the panel size.
 */
using UnityEngine;
using com.game.module.test;
using System.Collections;

namespace Assets.Scripts.com.game.module.Tips
{
    class TextTipsView : BaseView<TextTipsView>
    {
        private UILabel lblContent;
        private Button btnClose;
        private UISprite tipsbg;

        /// <summary>
        /// Text to show; it is stored by openView and copied into the label on each open.
        /// </summary>
        string content = string.Empty;

        private ViewLayer _layerType = ViewLayer.TopUILabyer;
        
        public override string url
        {
            get
            {
                return "UI/Tips/TextTips/TextTipsView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return _layerType;
            }
        }

        public override bool IsAdaptive
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            lblContent = FindInChild<UILabel>("content");

            btnClose = FindInChild<Button>("btn_close");
            tipsbg = FindInChild<UISprite>("content/background");
            btnClose.onClick += (go) =>
            {
                CloseView();
            };
        }

       

        protected override void HandleAfterOpenView()
        {
            this.lblContent.text = this.content;
            btnClose.SetActive(popupRule == Com.Game.Module.Tips.PopupRule.B_ManualRule);
            // Placement is put off to a coroutine so that it runs after this open step has
            // finished.
            CoroutineManager.StartCoroutine(DelayAdaptive(), true);
        }

        IEnumerator DelayAdaptive()
        {
            // Yields once before reading sizes. The view can be closed or destroyed during that
            // wait, so the check below stops the coroutine in that case.
            yield return 1;

            if (gameObject == null || IsOpened == false)
            {
                yield break;
            }
            

            // Puts the close button near the background's top-right corner, 3 units in from the
            // side and 5 from the top. For example, a 300×200 background gives (147, 95).
            btnClose.transform.localPosition = new Vector3(tipsbg.width / 2 - 3, tipsbg.height / 2 - 5, 0);

            // SelfAdaptive is called only after the button has moved, so the layout uses the final
            // sizes.
            SelfAdaptive();
        }

        /// <summary>
        /// 打开纯文本提示
        /// </summary>
        public void openView(string text, Com.Game.Module.Tips.PopupRule rule, float clickX = 0, float clickY = 0)
        {
            popupRule = rule;
            this.content = text;
            SetClickWorldPos(clickX, clickY);
            OpenView();

        }

        public override float GetPanelWidth()
        {
            return tipsbg.width;
        }

        public override float GetPanelHeight()
        {
            return tipsbg.height;
        }
    }
}

/*
 * Shows the stage goal banner. showTargetView stores the text, opens the view and plays the given
 * UI effect. When the effect ends, the panel fades out over 0.3 s and then closes.
 */
namespace Assets.Scripts.com.game.module.CopyTarget
{
    using global::com.game.module.effect;
    using global::com.game.module.test;
    using UnityEngine;

    public class CopyTargetView : BaseView<CopyTargetView>
    {
        private UILabel lblCopyTargetDescription;
        private string _description;

        protected override void Init()
        {
            this.lblCopyTargetDescription = base.FindInChild<UILabel>("copy_target_description");
            // Shifts the panel 50 units down once, when the view is built.
            base.transform.localPosition = new Vector3(base.transform.localPosition.x, base.transform.localPosition.y - 50f);
        }

        protected override void HandleAfterOpenView()
        {
            this.lblCopyTargetDescription.text = this._description;
            // Restores full opacity, because the previous showing faded the panel to alpha 0
            // before closing.
            base.gameObject.GetComponent<UIPanel>().alpha = 1f;
        }

        public void setDescription(string description)
        {
            this._description = description;
        }

        public void showTargetView(string type, string desc)
        {
            // The text is stored before opening, so HandleAfterOpenView can copy it into the
            // label.
            this.setDescription(desc);
            base.OpenView();
            EffectMgr.Instance.CreateUIEffect(type, Vector3.zero, new Effect.EffectCallback(Singleton<CopyTargetView>.Instance.copyTargetDescPlayedCallback), true, null, false, false);
        }

        public void copyTargetDescPlayedCallback()
        {
            // Fades the panel to alpha 0 over 0.3 s; the view closes only when the tween finishes.
            TweenAlpha tweenAlpha = TweenAlpha.Begin(base.gameObject, 0.3f, 0f);
            EventDelegate.Add(tweenAlpha.onFinished, delegate
            {
                Singleton<CopyTargetView>.Instance.CloseView();
            });
        }

        public override string url
        {
            get
            {
                return "UI/CopyTarget/CopyTargetDescView.assetbundle";
            }
        }
    }
}

/*
 * The base of the guides. A guide points the player at one control after another: it hands the
 * control to SetCurrentGuideButton (or SetCurrentGuideToggle) with what to do next and opens a
 * GuideView bubble at CurrentGuideButton. The next click on that button runs beforeClick, the
 * button's own click and afterClick, once, and flags the guide as done.
 */
using UnityEngine;

namespace com.game.module.Guide.GuideLogic
{
    public class GuideBase
    {
        protected MonoBehaviour CurrentGuideButton;

        public virtual void BeginGuide()
        {
        }

        /// <summary>Starts the guide of a GuideType id at once.</summary>
        public static void TriggerGuideForTest(int guideType)
        {
            GuideManager.Instance.CurrentGuideType = guideType;
            GuideManager.Instance.GetGuideLogic(guideType).BeginGuide();
        }

        protected void SetCurrentGuideButton(UIWidgetContainer button, UIWidgetContainer.GuideDelegate beforeClick = null, UIWidgetContainer.GuideDelegate afterClick = null)
        {
            CurrentGuideButton = button;
            UIWidgetContainer.VoidDelegate click = button.onClick;
            int guide = GuideManager.Instance.CurrentGuideType;
            button.onClick = delegate(GameObject go)
            {
                button.onClick = click;
                GuideManager.Instance.SetGuideFlag(guide, true);
                if (beforeClick != null)
                {
                    beforeClick();
                }
                if (click != null)
                {
                    click(go);
                }
                if (afterClick != null)
                {
                    afterClick();
                }
            };
        }

        /// <summary>callback runs at each change of the toggle until RemoveToggleDelegate.</summary>
        protected void SetCurrentGuideToggle(UIToggle toggle, EventDelegate.Callback callback)
        {
            CurrentGuideButton = toggle;
            EventDelegate.Add(toggle.onChange, callback);
        }

        protected void RemoveToggleDelegate(UIToggle toggle, EventDelegate.Callback callback)
        {
            EventDelegate.Remove(toggle.onChange, callback);
        }
    }
}

/*
 * Animates a UIScrollBar's value on the tweener's own GameObject. Begin starts from the bar's
 * current value, and OnUpdate writes the interpolated value back.
 */
using UnityEngine;

namespace com.game.ui
{
/// <summary>
/// Tween the scrollBar's value.
/// </summary>

[AddComponentMenu("NGUI/Tween/Slider")]
public class TweenScrollbar : UITweener
{
	public float from;
	public float to;

    public float scrollValue
	{
		get
		{
            UIScrollBar scr = gameObject.GetComponent<UIScrollBar>();
			if( scr == null )
			{
				Object.Destroy( this );
				return 0f;
			}
			
			return scr.scrollValue;
		}
	}

	protected override void OnUpdate (float factor, bool isFinished) 
	{ 
		// Linear blend: from 0.2 to 0.8 at factor 0.5 gives 0.5; factor 0 gives from and factor 1
		// gives to.
		UIScrollBar scr = gameObject.GetComponent<UIScrollBar>();
		if( scr != null ) scr.scrollValue = from * (1f - factor) + to * factor; 
	}

	/// <summary>
	/// Tween the value.
	/// </summary>

    static public TweenScrollbar Begin(GameObject go, float duration, float value, UITweener.Style style = UITweener.Style.Once)
    {
        TweenScrollbar comp = UITweener.Begin<TweenScrollbar>(go, duration);

        float val = comp.scrollValue;

        switch (style)
        {
            case Style.Once: break;
            
            // With Loop, a target below the current value starts from 0. For example, current 0.7
            // and target 0.3 tween from 0 to 0.3.
            case Style.Loop: if (value < val) val = 0f; break;
            case Style.PingPong: if (value > val) val = 1f; break;
        }

        comp.from = val;
        comp.to = value;

        // A zero or negative duration applies the final value at once and stops the tween.
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}
}

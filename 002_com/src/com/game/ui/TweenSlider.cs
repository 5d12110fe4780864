/*
 * Animates the sliderValue of a UISlider on the same GameObject. Begin takes the start from the
 * slider's current value and the target from the caller, and OnUpdate writes the blend.
 */
using UnityEngine;

namespace com.game.ui
{
/// <summary>
/// Tween the slider's value.
/// </summary>

[AddComponentMenu("NGUI/Tween/Slider")]
public class TweenSlider : UITweener
{
	public float from;
	public float to;

    public float sliderValue
	{
		get
		{
            UISlider slider = gameObject.GetComponent<UISlider>();
			if( slider == null )
			{
				Object.Destroy( this );
				return from;
			}
			
			return slider.sliderValue;
		}
	}

	protected override void OnUpdate (float factor, bool isFinished) 
	{ 
		// The blend is linear: from 1 to 0 at factor 0.25 gives 0.75.
		UISlider slider = gameObject.GetComponent<UISlider>();
		if( slider != null ) slider.sliderValue = from * (1f - factor) + to * factor; 
	}

	/// <summary>
	/// Tween the value.
	/// </summary>

    static public TweenSlider Begin(GameObject go, float duration, float value, UITweener.Style style = UITweener.Style.Once)
    {
        TweenSlider comp = UITweener.Begin<TweenSlider>(go, duration);

        float val = comp.sliderValue;

        switch (style)
        {
            case Style.Once: break;

            case Style.Loop: if (value < val) val = 0f; break;
            // With PingPong, a target above the current value starts from 1. For example, current
            // 0.2 and target 0.6 run from 1 to 0.6.
            case Style.PingPong: if (value > val) val = 1f; break;
        }

        comp.from = val;
        comp.to = value;

        // A non-positive duration samples the end state once and disables the component.
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}
}

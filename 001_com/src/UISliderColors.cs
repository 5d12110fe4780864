/*
 * Tints a sprite every frame from the progress bar's value by blending the two neighbouring
 * entries of a color gradient, while keeping the sprite's own alpha.
 */
using UnityEngine;

/// <summary>
/// Example script showing how a progress bar can be colored based on the current value.
/// </summary>

[RequireComponent(typeof(UIProgressBar))]
[AddComponentMenu("NGUI/Examples/Slider Colors")]
public class UISliderColors : MonoBehaviour
{
	public UISprite sprite;
	public Color[] colors = new Color[] { Color.red, Color.yellow, Color.green };

	UIProgressBar mBar;

	void Start ()
	{
		mBar = GetComponent<UIProgressBar>();
		Update();
	}

	void Update ()
	{
		if (sprite == null || colors.Length == 0) return;

		float val = mBar.value;
		// Maps 0..1 onto the gradient's segments: with three colors, a value of 0.75 becomes 1.5,
		// giving index 1 and a blend factor of 0.5 between the second and third colors.
		val *= (colors.Length - 1);

		int index = Mathf.FloorToInt(val);

		Color c = colors[0];

		if (index >= 0)
		{
			if (index + 1 < colors.Length)
			{
				float f = val - index;
                c = Color.Lerp(colors[index], colors[index+1], f);
            }
			else if (index < colors.Length)
			{
				c = colors[index];
			}
			else c = colors[colors.Length - 1];
        }
        c.a = sprite.color.a;
        sprite.color = c;
	}
}

/*
 * Clicking sets the target's active state to the fixed state value, so repeated clicks don't
 * toggle it back.
 */
using UnityEngine;

/// <summary>
/// Make an UIButton or UIImageButton toggle the activation of the target object.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class UIButtonActivate : MonoBehaviour
{
	public GameObject target;
	public bool state = true;

	void OnClick ()
	{
		if (target != null) NGUITools.SetActive(target, state);
	}
}

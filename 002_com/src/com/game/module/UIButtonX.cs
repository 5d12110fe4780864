/*
 * Hides the target at Awake and shows it only while the widget is held pressed.
 */
using UnityEngine;

namespace com.game.module
{
	[AddComponentMenu("NGUI/UI/ButtonX")]
	public class UIButtonX:UIWidgetContainer
	{
		public GameObject target;

		void Awake () { NGUITools.SetActive(target, false); }

		void OnPress (bool pressed) { if (target.activeSelf != pressed) NGUITools.SetActive(target, pressed); }
	}
}

/*
 * Fills the popup with the known languages, selects the current one, and writes the user's choice
 * back to Localization whenever the popup changes.
 */
using UnityEngine;

/// <summary>
/// Simple example script of how a UIPopupList can be used to select the language.
/// </summary>

[RequireComponent(typeof(UIPopupList))]
[AddComponentMenu("NGUI/Interaction/Language Selection")]
public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;

	void Start ()
	{
		mList = GetComponent<UIPopupList>();

		if (Localization.knownLanguages != null)
		{
			mList.items.Clear();
			for (int i = 0, imax = Localization.knownLanguages.Length; i < imax; ++i)
				mList.items.Add(Localization.knownLanguages[i]);
			// This runs before the OnChange handler is added, so selecting the current language
			// here does not set the language again.
			mList.value = Localization.language;
		}

        EventDelegate.Add(mList.onChange, OnChange);
	}

	void OnChange () { Localization.language = UIPopupList.current.value; }
}

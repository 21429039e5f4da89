/*
 * Fills the attached popup list with the names of the localization languages and sends the popup's
 * choice back to set the current language.
 */
using UnityEngine;

/// <summary>
/// This script makes it possible to change the active language used by the localization system.
/// </summary>

[RequireComponent(typeof(UIPopupList))]
[AddComponentMenu("NGUI/Interaction/Language Selection")]
public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;

	void Start()
	{
		mList = GetComponent<UIPopupList>();

		UpdateList();

		mList.eventReceiver = this.gameObject;
		// The popup calls the receiver's method by this string, so renaming OnLanguageSelection
		// silently breaks the link.
		mList.functionName = "OnLanguageSelection";
	}

	void UpdateList()
	{
		// With no localization instance or language array, the list keeps whatever items it
		// already had.
		if (Localization.instance != null && Localization.instance.languages != null)
		{
			mList.items.Clear();

			for (int i = 0, imax = Localization.instance.languages.Length; i < imax; ++i)
			{
				TextAsset asset = Localization.instance.languages[i];
				// Null assets are skipped, so item positions can differ from positions in the
				// language array.
				if (asset != null) mList.items.Add(asset.name);
			}

			mList.selection = Localization.instance.currentLanguage;
		}
	}

	void OnLanguageSelection (string language)
	{
		if (Localization.instance != null)
			Localization.instance.currentLanguage = language;
	}
}

/*
 * Keeps an NGUI popup and label in step with the localization language, and saves each new choice.
 */
using UnityEngine;

public class SRC_ChangeLanguage : MonoBehaviour {
	
	public UILabel lang;
	public UIPopupList popup;
	
	public SwitchFont switchFont;
	
	bool firstCall = true;
	
	void OnClick() 
	{
	}
	
	void Start()
	{
		lang.text = Localization.instance.currentLanguage;
		popup.selection = Localization.instance.currentLanguage;
		// Set the selection before subscribing, so the initial value does not run
		// OnSelectionChange.
		popup.onSelectionChange += OnSelectionChange;
	}
	
	void OnSelectionChange(string selectedItemName)
	{
		// Applies the language, stores it under the Language key, then refreshes fonts through
		// SwitchFont.
		Localization.instance.currentLanguage = selectedItemName;
		PlayerPrefs.SetString("Language",selectedItemName);
		popup.selection = selectedItemName;
		switchFont.ChangeFont();
	}
}

/*
 * Forces the localization system to English at start, logs the device's system language and reads
 * the saved language preference.
 */
using UnityEngine;

public class SRC_Language : MonoBehaviour
{
    public string[] languages;

    void Start()
    {
		// Make Sure Localization is Initiallized In English
		Localization.instance.currentLanguage = "English";
        Debug.Log("System Language: " + Application.systemLanguage.ToString());

        var savedLanguage = PlayerPrefs.GetString("Language", "None");
        savedLanguage = Application.systemLanguage.ToString();
    }
}

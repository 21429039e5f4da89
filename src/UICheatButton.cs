/*
 * Debug buttons that each run the one CheatsManager action chosen by m_Type, then refresh the
 * ranger info on the main menu.
 */
using UnityEngine;

public class UICheatButton : MonoBehaviour 
{
	public enum EType
	{
		eGodMode = 0,
		eUnlockLevels,
		eResetAchievements,
		eDeleteProfile,
		eLanguageSpanish,
		eLanguageFrench,
		eLanguageGerman,
		eLanguageItalian,
		eLanguageEnglish
	}
	
	// Editor Designed attributes
	public	EType	m_Type;
	
	
	void Start()
	{
		// Cheat buttons are always hidden
		gameObject.SetActive(false);
	}
	
	public void OnClick()
	{
		switch(m_Type)
		{
		case EType.eGodMode:
			MonoSingleton<CheatsManager>.Instance.GodMode();
			break;
			
		case EType.eUnlockLevels:
			MonoSingleton<CheatsManager>.Instance.LevelsCheat();
			break;
			
		case EType.eResetAchievements:
			MonoSingleton<CheatsManager>.Instance.ResetAchievements();
			break;
			
		case EType.eDeleteProfile:
			MonoSingleton<CheatsManager>.Instance.DeleteProfile();
			break;
			
		case EType.eLanguageSpanish:
			MonoSingleton<CheatsManager>.Instance.LanguageSpanish();
			break;
			
		case EType.eLanguageFrench:
			MonoSingleton<CheatsManager>.Instance.LanguageFrench();
			break;
			
		case EType.eLanguageGerman:
			MonoSingleton<CheatsManager>.Instance.LanguageGerman();
			break;
			
		case EType.eLanguageItalian:
			MonoSingleton<CheatsManager>.Instance.LanguageItalian();
			break;
			
		case EType.eLanguageEnglish:
			MonoSingleton<CheatsManager>.Instance.LanguageEnglish();
			break;
		}
		
		// This runs after every case, language changes included, and needs the SRC_MainMenu
		// instance to exist.
		MonoSingleton<SRC_MainMenu>.Instance.UpdateRangerInfo();
	}
}

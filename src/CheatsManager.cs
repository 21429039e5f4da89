/*
 * Debug cheat actions called from UI buttons. LevelsCheat flips CheatsEnabled. GodMode flips the
 * invincibility flag, mirrors it into the "Invincibility" PlayerPrefs key and boosts the saved
 * currencies. Other methods reset achievements, delete the profile or switch Localization's
 * current language. Start clears both flags and writes Invincibility 0, so god mode from an
 * earlier session is off.
 */
using System;
using System.Collections;
using UnityEngine;

public class CheatsManager : MonoSingleton<CheatsManager> {
	public GameObject Chapter1Button;
	public GameObject Chapter2Button;
	public GameObject Chapter3Button;
	public GameObject Chapter4Button;
	public GameObject Chapter5Button;
	public UILabel Label;
	private bool m_bCheatsEnabled;
	private bool m_bInvincibilityCheat;

	public bool CheatsEnabled {
		get {
			return this.m_bCheatsEnabled;
		}
		set {
			this.m_bCheatsEnabled = value;
		}
	}

	private void Start() {
		this.m_bCheatsEnabled = false;
		this.m_bInvincibilityCheat = false;
		PlayerPrefs.SetInt("Invincibility", 0);
		PlayerPrefs.Save();
		this.Label.text = string.Empty;
	}

	public void LevelsCheat() {
		this.m_bCheatsEnabled = !this.m_bCheatsEnabled;
		UnityEngine.Debug.Log("CheatsManager - Unlock levels Cheat is:" + this.m_bCheatsEnabled);

		if (this.m_bCheatsEnabled) {
			StartCoroutine(ShowText("Unlock levels cheat!"));
		}
		else {
			StartCoroutine(ShowText("NO levels cheat!"));
		}
	}

	public void GodMode() {
		this.m_bInvincibilityCheat = !this.m_bInvincibilityCheat;
		UnityEngine.Debug.Log("CheatsManager - God Mode Cheat is:" + this.m_bInvincibilityCheat);
		if (this.m_bInvincibilityCheat) {
			StartCoroutine(ShowText("God Mode cheat!"));
			PlayerPrefs.SetInt("Invincibility", 1);
		}
		else {
			StartCoroutine(ShowText("NO God Mode cheat"));
			PlayerPrefs.SetInt("Invincibility", 0);
		}
		// These run on both toggle directions, so turning god mode off still leaves 100000 credits
		// and jewels in the slot.
		SaveGameManager.Instance.PlayerSlot.CreditsAmount = 100000.0F;
		SaveGameManager.Instance.PlayerSlot.TotalCreditsCollected = 100000.0F;
		SaveGameManager.Instance.PlayerSlot.JewelsAmount = 100000.0F;
		// Any consumable stored as -1 or lower is raised to 0 before the slot is saved.
		foreach (Consumable.EType type in Enum.GetValues(typeof(Consumable.EType))) {
			if (SaveGameManager.Instance.PlayerSlot.GetConsumableAmount(type) <= -1) {
				SaveGameManager.Instance.PlayerSlot.SetConsumableAmount(type, 0);
			}
		}
		SaveGameManager.Instance.Save();
	}

	public void ResetAchievements() {
		// Without an AchievementManager, nothing is reset and only a log line is written.
		if (MonoSingleton<AchievementManager>.Instance != null) {
			StartCoroutine(ShowText("Reset achievements"));
			MonoSingleton<AchievementManager>.Instance.ResetAllAchievements();
		}
		else {
			UnityEngine.Debug.Log("CheatsManager - No Achievement Manager instance");
		}
	}

	public void DeleteProfile() {
		SaveGameManager.Instance.DeletePlayerProfile();
		// The ranger info is refreshed only when a main menu instance exists.
		if (MonoSingleton<SRC_MainMenu>.Instance != null) {
			MonoSingleton<SRC_MainMenu>.Instance.UpdateRangerInfo();
		}
	}

	public void LanguageSpanish() {
		// Only the current language field changes, and nothing is saved here.
		Localization.instance.currentLanguage = "Spanish";
		Debug.Log("SPANISH LANGUAGE");
	}

	public void LanguageFrench() {
		Localization.instance.currentLanguage = "French";
		Debug.Log("FRENCH LANGUAGE");
	}

	public void LanguageGerman() {
		Localization.instance.currentLanguage = "German";
		Debug.Log("GERMAN LANGUAGE");
	}

	public void LanguageItalian() {
		Localization.instance.currentLanguage = "Italian";
		Debug.Log("ITALIAN LANGUAGE");
	}

	public void LanguageEnglish() {
		Localization.instance.currentLanguage = "English";
		Debug.Log("ENGLISH LANGUAGE");
	}

	/// <summary>
	/// Each call starts its own three-second timer, so an older call can clear a newer message
	/// early.
	/// </summary>
	private IEnumerator ShowText(string str) {
		this.Label.text = str;
		yield return new WaitForSeconds(3f);
		this.Label.text = string.Empty;
	}
}

/*
 * Shows and hides the radar's objects and plays start and end beeps through the SoundFX recipe
 * book fetched in Start. The panel is shown at startup only in Endless mode. The radar object is
 * toggled by activation, deactivation or a timed close. On the first activation, an alert text
 * also appears, and PlayerPrefs records that it was seen.
 */
using UnityEngine;
using System.Collections;

public class RadarActivator : MonoSingleton<RadarActivator>
{
	CookeryBook m_SoundFXCookeryBook;
	public bool isRadarActive = false;
	public GameObject _Gameobj;
	public GameObject _RadarPanel;
	public GameObject _AlertTextObj;
	void Start ()
	{
		m_SoundFXCookeryBook = CookeryLibrary.Instance.GetBook("SoundFX");
		
		if (m_SoundFXCookeryBook == null)
		{
			Debug.LogError ("Cant find recipe book for soundFX!");
		}
		
		if (MonoSingleton<GameLogic>.Instance.gameMode == EGameMode.Endless) 
		{
			_RadarPanel.SetActive(true);
		}
		else 
		{
			_RadarPanel.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void ActivateRader()
	{
		_Gameobj.SetActive(true);
		isRadarActive = true;
		ShowUrasAlertForFirstTime();
		m_SoundFXCookeryBook.ExecuteRecipe (Recipe.ERecipeName.eRadarBeepAudioStart);
	}
	
	public void DeactivateRadar()
	{
		_Gameobj.SetActive(false);
		isRadarActive = false;
	}
	
	/// <summary>
	/// Hides all three objects but leaves isRadarActive unchanged.
	/// </summary>
	public void HideRadar()
	{
		_RadarPanel.SetActive(false);
		_Gameobj.SetActive(false);
		_AlertTextObj.SetActive(false);
		
		m_SoundFXCookeryBook.ExecuteRecipe (Recipe.ERecipeName.eRadarBeepAudioEnd);
	}

	public void HideRadarPanel(){
		_RadarPanel.SetActive (false);
	}

	public void UnHideRadarPanel(){
		if (MonoSingleton<GameLogic>.Instance.gameMode == EGameMode.Endless) 
		{
			_RadarPanel.SetActive(true);
		}
	}

	/// <summary>
	/// Unlike UnHideRadarPanel, shows the panel in every game mode.
	/// </summary>
	public void UnHideRadar()
	{
		_RadarPanel.SetActive(true);
		_Gameobj.SetActive(true);
		m_SoundFXCookeryBook.ExecuteRecipe (Recipe.ERecipeName.eRadarBeepAudioStart);
	}

	public void CloseRadarAfter(float waittime)
	{
		// The string form of StartCoroutine passes one argument and starts CloseRadar by name.
		StartCoroutine ("CloseRadar", waittime);
	}
	
	IEnumerator CloseRadar(float waitTime)
	{
		yield return new WaitForSeconds (waitTime);
		MonoSingleton<RadarActivator>.Instance.DeactivateRadar ();
		m_SoundFXCookeryBook.ExecuteRecipe (Recipe.ERecipeName.eRadarBeepAudioEnd);
	}

	IEnumerator CloseAlertText(float waitTime)
	{
		yield return new WaitForSeconds (waitTime);
		_AlertTextObj.SetActive(false);
		// Set only after the full wait; if the coroutine never finishes, the alert shows again on
		// the next activation.
		PlayerPrefs.SetInt("isUrsaAlertTextDisplay",1);
	}
	
	public void ShowUrasAlertForFirstTime()
	{
		if(PlayerPrefs.GetInt("isUrsaAlertTextDisplay",0) == 0)
		{
			_AlertTextObj.SetActive(true);
			StartCoroutine ("CloseAlertText", 3.0f);
		}
	}
}

/*
 * Binds the settings screen to the saved player slot. Start copies the stored volumes, tilt
 * sensitivity and the inverted-Y and tilt-for-run flags into sliders and checkboxes, and the On...
 * handlers write user changes back. The handlers act only after Start has finished, and the
 * checkbox flags are stored as the integers 0 and 1.
 */
using UnityEngine;

public class HudSettings : MonoSingleton<HudSettings>
{
	public UISlider SFXVolumeSlider;
	public UISlider MusicVolumeSlider;	
	
	public UICheckbox InvertedYCheckbox;
	public UICheckbox USeTiltForRunCheckbox;
	
	public UISlider TiltSensitivitySlider;
	
	
	private float m_fSFXVolume;			
	private float m_fMusicVolume;	
	/// <summary>
	/// 1 means on and 0 means off, matching how the player slot stores these flags.
	/// </summary>
	private int m_iInvertedYAxis;
	private int m_iUseTiltForRun;	
	
	private float m_fTiltSensitivity;	
	
	/// <summary>
	/// False until Start has pushed the saved values into the widgets. Every handler checks it, so
	/// calls that arrive earlier change nothing.
	/// </summary>
	private bool m_bStarted;
	
	

	
	//------------------------------------------
	void Awake()
	{
        m_bStarted = false;
	}
	
	//------------------------------------------
	void Start()
	{
		m_fSFXVolume 				= SaveGameManager.Instance.PlayerSlot.SFXVolume;
		m_fMusicVolume 				= SaveGameManager.Instance.PlayerSlot.MusicVolume;
		m_iInvertedYAxis 			= SaveGameManager.Instance.PlayerSlot.InvertedYAxis;
		m_iUseTiltForRun			= SaveGameManager.Instance.PlayerSlot.UseTiltForRun;
		m_fTiltSensitivity			= SaveGameManager.Instance.PlayerSlot.TiltSensitivity;
		
		SFXVolumeSlider.sliderValue		= m_fSFXVolume;
		MusicVolumeSlider.sliderValue	= m_fMusicVolume;
		TiltSensitivitySlider.sliderValue = m_fTiltSensitivity;
		
		InvertedYCheckbox.isChecked 		= (m_iInvertedYAxis == 1);
		USeTiltForRunCheckbox.isChecked 	= (m_iUseTiltForRun 		== 1);
		// The sensitivity slider is shown only while tilt-for-run is on.
		TiltSensitivitySlider.gameObject.SetActive(m_iUseTiltForRun		== 1);
		
		m_bStarted = true;
	}
	
	//------------------------------------------
	public void OnYAxisActivate()
	{
		if(m_bStarted)
		{
			if (MonoSingleton<SRC_MainMenu>.Instance.SoundFXCookeryBook) MonoSingleton<SRC_MainMenu>.Instance.SoundFXCookeryBook.ExecuteRecipe( Recipe.ERecipeName.eMenuDefaultOnClickAudio );	
			
			// Comparing the checkbox with the cached value means the slot is written only when the
			// state actually changes.
			if(InvertedYCheckbox.isChecked && m_iInvertedYAxis == 0)
			{
				m_iInvertedYAxis = 1;
				SaveGameManager.Instance.PlayerSlot.InvertedYAxis = m_iInvertedYAxis;
			}
			else if(!InvertedYCheckbox.isChecked && m_iInvertedYAxis == 1)
			{
				m_iInvertedYAxis = 0;
				SaveGameManager.Instance.PlayerSlot.InvertedYAxis = m_iInvertedYAxis;
			}
		}
		
	}
	
	//------------------------------------------
	public void OnSliderSFXChange()
	{
		if(m_bStarted)
		{
			if (MonoSingleton<SRC_MainMenu>.Instance.SoundFXCookeryBook) MonoSingleton<SRC_MainMenu>.Instance.SoundFXCookeryBook.ExecuteRecipe(Recipe.ERecipeName.eMenuSFXSettingsSlide);	
			
			// Clamp01 keeps the stored volume between 0 and 1.
			m_fSFXVolume = Mathf.Clamp01(SFXVolumeSlider.sliderValue);
			SaveGameManager.Instance.PlayerSlot.SFXVolume = m_fSFXVolume;
		}
	}
	
	//------------------------------------------
	public void OnSliderMusicChange()
	{
		if(m_bStarted)
		{
			m_fMusicVolume = Mathf.Clamp01(MusicVolumeSlider.sliderValue);
			SaveGameManager.Instance.PlayerSlot.MusicVolume = m_fMusicVolume;
			
			// Music volume is applied at once, so the change is heard while sliding. Unlike the
			// other handlers, this one plays no sound.
			MenuMusic.Instance.UpdateVolume();
		}
	}
	
	//------------------------------------------
	public void OnTiltActivate()
	{
		if(m_bStarted)
		{
			if (MonoSingleton<SRC_MainMenu>.Instance.SoundFXCookeryBook) MonoSingleton<SRC_MainMenu>.Instance.SoundFXCookeryBook.ExecuteRecipe( Recipe.ERecipeName.eMenuDefaultOnClickAudio );	
			
			// Toggling tilt also shows or hides the sensitivity slider, in step with the saved
			// flag.
			if(USeTiltForRunCheckbox.isChecked && m_iUseTiltForRun == 0)
			{
				m_iUseTiltForRun = 1;
				SaveGameManager.Instance.PlayerSlot.UseTiltForRun = m_iUseTiltForRun;
				TiltSensitivitySlider.gameObject.SetActive(true);
			}
			else if(!USeTiltForRunCheckbox.isChecked && m_iUseTiltForRun == 1)
			{
				m_iUseTiltForRun = 0;
				SaveGameManager.Instance.PlayerSlot.UseTiltForRun = m_iUseTiltForRun;
				TiltSensitivitySlider.gameObject.SetActive(false);
			}
		}
	}	
	
	
	//------------------------------------------
	public void OnSliderTiltChange()
	{
		if(m_bStarted)
		{
			if (MonoSingleton<SRC_MainMenu>.Instance.SoundFXCookeryBook) MonoSingleton<SRC_MainMenu>.Instance.SoundFXCookeryBook.ExecuteRecipe(Recipe.ERecipeName.eMenuSFXSettingsSlide);	
			
			m_fTiltSensitivity = Mathf.Clamp01(TiltSensitivitySlider.sliderValue);
			SaveGameManager.Instance.PlayerSlot.TiltSensitivity = m_fTiltSensitivity;
		}
	}
}

/*
 * Handles the character-selection screen. A click on a sex element stores the choice, creates and
 * saves a new ranger, refreshes menu music and ranger info, and then either loads the intro level
 * or shows the letter object. Afterwards it reports the click to the analytics manager if one
 * exists.
 */
using UnityEngine;

public class HudCharacterSelection : MonoSingleton<HudCharacterSelection>
{
	public UILabel nickName_Label;
	public GameObject letter;
	
	/// <summary>
	/// Stays notDefined until a sex element is clicked. Other element types leave it unchanged, so
	/// after an earlier sex click they still run the creation block.
	/// </summary>
	private ERangerSex m_eSex = ERangerSex.notDefined;
	
	public ERangerSex RangerSex { get { return m_eSex; } set { m_eSex = value; } }
	
	public void OnElementClick( UICharacterSelectionElement element )
	{		
		switch( element.m_Type )
		{
		case UICharacterSelectionElement.EType.MaleSex:
		{
			m_eSex = ERangerSex.eMale;
			break;
		}		
		case UICharacterSelectionElement.EType.FemaleSex:
		{
			m_eSex = ERangerSex.eFemale;			
			break;
		}
		}
		
		// Ranger creation and saving run only once a sex is known.
		if( m_eSex != ERangerSex.notDefined )
		{			
			SaveGameManager.Instance.CreateRanger( string.Format( Localization.Localize( "RangerName" ) ), m_eSex, 12000 );
			
			SaveGameManager.Instance.UpdateLastPlayingDate();
			
			Debug.LogWarning("Character Selection - Calling: DailyChallengesManager.Instance.InitializeDailyChallenge(true)");
			DailyChallengesManager.Instance.InitializeDailyChallenge( true );
			Debug.LogWarning("Character Selection - Ended: DailyChallengesManager.Instance.InitializeDailyChallenge(true)");
			
			SaveGameManager.Instance.Save();
			SaveGameManager.Instance.Flush();
			
			MenuMusic.Instance.UpdateVolume();
			
			MonoSingleton< SRC_MainMenu >.Instance.UpdateRangerInfo();
			
			PlayerPrefs.SetInt( "SelectedChapter", 1 );
			
			// First chapter and world level 1
			SaveGameManager.Instance.PlayerSlot.LastLevelPlayed = ELevels.eChapter1Level1; 
			
			// If its the first time the user is playing Load the intro sequance if not show the Letter
			if( !SaveGameManager.Instance.PlayerSlot.IsUserNotFirstTime )
				UIButtonManager.Instance.LoadLevel( "NovaPrime_Ranger_L1" );
			else
				this.letter.SetActive( true );
		}
		
		// Runs on every click while the manager exists. A non-sex element sends an empty selection
		// string.
		if(RalletecMobileAnalyticsManager.getInstance())
		{	
			string selection = string.Empty;
			switch( element.m_Type )
			{
			case UICharacterSelectionElement.EType.MaleSex:
				selection = "Choose_Ranger_Male";
				break;		
			case UICharacterSelectionElement.EType.FemaleSex:
				selection = "Choose_Ranger_Female";
				break;
			}
			
			RalletecMobileAnalyticsManager.getInstance().SendEvent("Choose_Ranger", selection, null, null, null);
			
			// Uses the same first-time flag as the intro-level branch above.
			if(!SaveGameManager.Instance.PlayerSlot.IsUserNotFirstTime)
			{
				RalletecMobileAnalyticsManager.getInstance().SendEvent("FTUE_Level", "Start", null, null, null);
			}
		}
	}
}

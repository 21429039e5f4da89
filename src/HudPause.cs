/*
 * Refreshes the pause screen every frame from the saved player slot. It shows the male or female
 * skin, the nickname and the localized rank on HudManager's widgets, and swaps the restart buttons
 * depending on whether the player has played before.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class HudPause : MonoBehaviour
{
	void Update()
	{
		// A sex value other than these two leaves both skins as they were.
		if(SaveGameManager.Instance.PlayerSlot.Sex == ERangerSex.eMale)
		{
			HudManager.Instance.skinMale.SetActive(true);
			HudManager.Instance.skinFemale.SetActive(false);
		}
		if(SaveGameManager.Instance.PlayerSlot.Sex == ERangerSex.eFemale)
		{
			HudManager.Instance.skinMale.SetActive(false);
			HudManager.Instance.skinFemale.SetActive(true);
		}		
		
		HudManager.Instance.nickNameLabel.text = SaveGameManager.Instance.PlayerSlot.Name;

		SetRankText();	
		
		// Looked up by name every frame, so an active object named Pause with a Buttons child must
		// exist or this line throws.
		Transform trButtons = GameObject.Find("Pause").transform.FindChild("Buttons").transform;
		// First-time players get only the tutorial restart, with MainMenu and the normal Restart
		// hidden.
		if( SaveGameManager.Instance.PlayerSlot.IsUserNotFirstTime == false )
		{
			trButtons.FindChild("MainMenu").gameObject.SetActive(false);
			trButtons.FindChild("Restart").gameObject.SetActive(false);
			trButtons.FindChild("Restart_tutorial").gameObject.SetActive(true);
		}
		else
		{
			trButtons.FindChild("Restart").gameObject.SetActive(true);
			Transform trRestart = trButtons.FindChild("Restart_tutorial");
			// Restart_tutorial may be absent on this path, so it is hidden only if found.
			if(trRestart)
			{
				trButtons.FindChild("Restart_tutorial").gameObject.SetActive(false);
			}
		}
		
	}

	//-------------------------
	void SetRankText()
	{
		switch(SaveGameManager.Instance.PlayerSlot.Rank)
		{
			case ERangerRanks.eRecruit:
				HudManager.Instance.rankLabel.key = "Avatar_Title_Rank_Recluit";
			break;				
			case ERangerRanks.eCadet:
				HudManager.Instance.rankLabel.key = "Avatar_Title_Rank_Cadet";
			break;
			
			case ERangerRanks.eRanger1:
				HudManager.Instance.rankLabel.key = "Avatar_Title_Rank_Ranger1stClass";
			break;
				
			case ERangerRanks.eSergeant:
				HudManager.Instance.rankLabel.key = "Avatar_Title_Rank_Sergeant";
			break;
				
			case ERangerRanks.eLieutenant:
				HudManager.Instance.rankLabel.key = "Avatar_Title_Rank_Lieutenant";
			break;
				
			case ERangerRanks.eCaptain:
				HudManager.Instance.rankLabel.key = "Avatar_Title_Rank_Captain";
			break;
				
			case ERangerRanks.eColonel:
				HudManager.Instance.rankLabel.key = "Avatar_Title_Rank_Colonel";
			break;

			case ERangerRanks.eGeneral:
				HudManager.Instance.rankLabel.key = "Avatar_Title_Rank_General";
			break;
				
			case ERangerRanks.ePrimeCommander:
				HudManager.Instance.rankLabel.key = "Avatar_Title_Rank_PrimeCommander";
			break;
		}
		// Localize re-reads the key, so a rank outside the switch keeps whatever key the label
		// already had.
		HudManager.Instance.rankLabel.Localize();
	}
}

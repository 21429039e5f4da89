/*
 * Fills the boss HUD with a localized boss name and the player's name, both on Start and on each
 * OnEnable.
 */
using UnityEngine;

public class SRC_HUDBossUpdateNames : MonoBehaviour {

	public UILocalize	bossName;
	public UILabel	playerName;
		
	void Start ()
	{
		// The five checks are exclusive; a last level other than the five chapter level-4 entries
		// leaves the key as set in the inspector.
		if(SaveGameManager.Instance.PlayerSlot.LastLevelPlayed == ELevels.eChapter1Level4)
		{
			bossName.key = "BossName_Chapter1";
		}

		if(SaveGameManager.Instance.PlayerSlot.LastLevelPlayed == ELevels.eChapter2Level4)
		{
			bossName.key = "BossName_Chapter2";
		}

		if(SaveGameManager.Instance.PlayerSlot.LastLevelPlayed == ELevels.eChapter3Level4)
		{
			bossName.key = "BossName_Chapter3";
		}
		
		if(SaveGameManager.Instance.PlayerSlot.LastLevelPlayed == ELevels.eChapter4Level4)
		{
			bossName.key = "BossName_Chapter4";
		}
		
		if(SaveGameManager.Instance.PlayerSlot.LastLevelPlayed == ELevels.eChapter5Level4)
		{
			bossName.key = "BossName_Chapter5";
		}	

		// Localize must follow the key change for the label to show the new name.
		bossName.Localize();
		playerName.text = SaveGameManager.Instance.PlayerSlot.Name;
	}

	/// <summary>
	/// On first activation OnEnable runs before Start, so the same update runs twice. Later
	/// re-enables refresh the names after another level is played.
	/// </summary>
	void OnEnable()
	{
		if(SaveGameManager.Instance.PlayerSlot.LastLevelPlayed == ELevels.eChapter1Level4)
		{
			bossName.key = "BossName_Chapter1";
		}
		
		if(SaveGameManager.Instance.PlayerSlot.LastLevelPlayed == ELevels.eChapter2Level4)
		{
			bossName.key = "BossName_Chapter2";
		}
		
		if(SaveGameManager.Instance.PlayerSlot.LastLevelPlayed == ELevels.eChapter3Level4)
		{
			bossName.key = "BossName_Chapter3";
		}
		
		if(SaveGameManager.Instance.PlayerSlot.LastLevelPlayed == ELevels.eChapter4Level4)
		{
			bossName.key = "BossName_Chapter4";
		}
		
		if(SaveGameManager.Instance.PlayerSlot.LastLevelPlayed == ELevels.eChapter5Level4)
		{
			bossName.key = "BossName_Chapter5";
		}	
		
		bossName.Localize();
		playerName.text = SaveGameManager.Instance.PlayerSlot.Name;
	}

	void OnDisable()
	{
	}
}

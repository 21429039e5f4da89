/*
 * Fills the ranger headquarters screen from the saved player profile. UpdateRangerInfo writes XP,
 * balances, lifetime statistics and play time into labels, picks the current and next rank keys
 * and shows the matching skin. It also sets the level slider to the progress made within the
 * current rank. It runs on Start and can be called again to refresh the screen after the profile
 * changes.
 */
using UnityEngine;
using System;

public class HudRangerHQ : MonoSingleton<HudRangerHQ>
{
	public UILabel nickNameLabel;	
	public UILocalize rankLabel;
	public UILocalize nextRankLabel;
	
	public UILabel xpOwned;
	public UILabel xpNeeded;
	public UILabel creditsBalanceLabel;
	public UILabel jewelsBalanceLabel;
	public UILabel totalDistanceLabel;
	public UILabel totalCreditsCollectedLabel;
	public UILabel totalNumberOfDeathsLabel;
	public UILabel totalNumberOfAntidotesLabel;
	public UILabel totalTimePlayedLabel;
	public UILabel LongestDistanceLabel;
	
	public UISlider levelSlider;
	
	public GameObject skinMale;
	public GameObject skinFemale;
	
	
	/// <summary>
	/// Copied from the profile in UpdateRangerInfo so that SetRankText reads the same rank.
	/// </summary>
	private ERangerRanks m_eCurrentRank;
	
	private float m_fSliderValue;
	
	//-------------------------
	void Start()
	{
		UpdateRangerInfo();
	}

	//-------------------------
	void SetRankText()
	{
		// Each rank also names the following one for nextRankLabel, and the top rank gets an empty
		// key.
		switch(m_eCurrentRank)
		{
			case ERangerRanks.eRecruit:
				rankLabel.key = "Avatar_Title_Rank_Recluit";
				nextRankLabel.key = "Avatar_Title_Rank_Cadet";
			break;				
			case ERangerRanks.eCadet:
				rankLabel.key = "Avatar_Title_Rank_Cadet";
				nextRankLabel.key = "Avatar_Title_Rank_Ranger1stClass";
			break;
			
			case ERangerRanks.eRanger1:
				rankLabel.key = "Avatar_Title_Rank_Ranger1stClass";
				nextRankLabel.key = "Avatar_Title_Rank_Sergeant";
			break;
				
			case ERangerRanks.eSergeant:
				rankLabel.key = "Avatar_Title_Rank_Sergeant";
				nextRankLabel.key = "Avatar_Title_Rank_Lieutenant";
			break;
				
			case ERangerRanks.eLieutenant:
				rankLabel.key = "Avatar_Title_Rank_Lieutenant";
				nextRankLabel.key = "Avatar_Title_Rank_Captain";
			break;
				
			case ERangerRanks.eCaptain:
				rankLabel.key = "Avatar_Title_Rank_Captain";
				nextRankLabel.key = "Avatar_Title_Rank_Colonel";
			break;
				
			case ERangerRanks.eColonel:
				rankLabel.key = "Avatar_Title_Rank_Colonel";
				nextRankLabel.key = "Avatar_Title_Rank_General";
			break;

			case ERangerRanks.eGeneral:
				rankLabel.key = "Avatar_Title_Rank_General";
				nextRankLabel.key = "Avatar_Title_Rank_PrimeCommander";
			break;
				
			case ERangerRanks.ePrimeCommander:
				rankLabel.key = "Avatar_Title_Rank_PrimeCommander";
				nextRankLabel.key = "";
			break;
		}
		rankLabel.Localize();
		nextRankLabel.Localize();
	}
	
	//-------------------------
	public void UpdateRangerInfo()
	{
		PlayerProfile playerProfile = SaveGameManager.Instance.PlayerSlot;
		
		m_eCurrentRank = playerProfile.Rank;
		
		float fXPOwned = (float)playerProfile.SkillPoints;
		xpOwned.text = fXPOwned.ToString("0");
		
		float fXPNeeded = (float)playerProfile.NextLevelSkillPoints;
		// Format "00" pads to at least two digits, so 7 shows "07".
		xpNeeded.text = fXPNeeded.ToString("00");
		
		float fDistance = (float)playerProfile.TotalDistance;
		// Format "000" pads to three digits, so 42 m shows "042 m".
		totalDistanceLabel.text = fDistance.ToString("000") + " m";
		
		float fCoinsBalance = (float)playerProfile.CreditsAmount;
		creditsBalanceLabel.text = fCoinsBalance.ToString("0");
		
		float fJewelsBalance = (float)playerProfile.JewelsAmount;
		jewelsBalanceLabel.text = fJewelsBalance.ToString("0");
		
		totalCreditsCollectedLabel.text = playerProfile.TotalCreditsCollected.ToString("0");
		
		totalNumberOfDeathsLabel.text = playerProfile.TotalNumberOfDeaths.ToString();

		
		LongestDistanceLabel.text = playerProfile.LongestSingleEndless.ToString("0") + " m";
		
		TimeSpan time = TimeSpan.FromSeconds( playerProfile.TotalTimePlayed );
		// Total hours are shown, so days are folded into hours: 90000 s (25 h) displays as
		// 25:00:00.
		string str = string.Format("{0:D2}:{1:D2}:{2:D2}", (int)time.TotalHours, time.Minutes, time.Seconds );
		totalTimePlayedLabel.text = str;
		
		SetRankText();
		
		if(SaveGameManager.Instance.PlayerSlot.Sex == ERangerSex.eFemale)
		{
			skinMale.SetActive(false);
			skinFemale.SetActive(true);
		}
		if( SaveGameManager.Instance.PlayerSlot.Sex == ERangerSex.eMale)
		{
			skinMale.SetActive(true);
			skinFemale.SetActive(false);
		}
		
		// Fraction of the way from the previous rank threshold to the next one. For example, with
		// prev 100, next 300 and 250 points, the value is 150 / 200 = 0.75.
		m_fSliderValue = 
			( (float)SaveGameManager.Instance.PlayerSlot.SkillPoints - (float)SaveGameManager.Instance.PlayerSlot.PrevLevelSkillPoints) / 
			( (float)SaveGameManager.Instance.PlayerSlot.NextLevelSkillPoints - (float)SaveGameManager.Instance.PlayerSlot.PrevLevelSkillPoints);
		
		levelSlider.sliderValue = 0f;
		// Values past the next threshold are capped so the slider never goes beyond full.
		if(m_fSliderValue > 1f)
			m_fSliderValue = 1f;
		levelSlider.sliderValue = m_fSliderValue;
	}
}

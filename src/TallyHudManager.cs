/*
 * Runs the end-of-level results screen. Start reads the finished run's values from PlayerPrefs and
 * folds them into the saved player profile. It then applies at most one rank promotion with its
 * rewards, reports leaderboards, achievements, daily challenges and analytics, requests one ad,
 * and saves. Update counts the numbers up on screen through a small state machine held in
 * m_iTallyState: 0 is time or distance, 1 credits, 2 enemies, 3 score, 4 the experience bar, 5 a
 * one-frame hop, and -1 idle. Each counting stage ends with a label pulse tween whose completion
 * callback, UpdateTallyAnimState, moves to the next stage and plays its audio, while the
 * StartTallyAnimation and AnimRankUp coroutines start the sequence and resume it after a
 * promotion.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Held as a scene singleton through MonoSingleton; the pulse tweens send their completion callback
/// by name to this component's own gameObject, so the script must sit on that object.
/// </summary>
public class TallyHudManager : MonoSingleton<TallyHudManager> 
{
	public UILocalize 			rankLabel;
	public UILocalize 			nextRank;
	public UILocalize 			nextRankTitle;
	public UILocalize 			nextRankAnim;
	public UILabel				nickNameLabel;
	public UILabel				timeLabel;
	public UILabel				distanceLabel;
	public UILabel				creditsLabel;
	public UILabel				enemiesLabel;
	public UILabel				expLabel;
	public UILabel				scoreLabel;
	public UISlider				levelSlider;
	public UILabel				xpOwned;
	public UILabel				xpNeeded;

	public GameObject			cypherLetter;
	public GameObject			continueBut;
	public GameObject			facebookBut;
	public GameObject			retryBut;
	public GameObject			mainMenuBut;
	public GameObject			distanceGroup;
	public GameObject			timeGroup;
	public GameObject			skinMale;
	public GameObject			skinFemale;
	/// <summary>
	/// Start sends a content request to one of these three ad objects, chosen by the outcome of the
	/// run; an unassigned slot is skipped.
	/// </summary>
	public GameObject			playHavenLevelUpAd;
	public GameObject			playHavenLevelCompletedAd;
	public GameObject			playHavenLevelFailedAd;
	public Animation 			logoRankUp;
	public Animation 			blackTextRankUp;
	public Animation 			itemsRankUp;
	/// <summary>
	/// Seconds each counting stage takes: every frame adds total*deltaTime/timeForAnimations, so a
	/// stage lasts about this long whatever its total; it is divided by 3 after a promotion.
	/// </summary>
	public float  				timeForAnimations;
	/// <summary>
	/// Skill-point thresholds indexed by rank value: UpgradeRanger takes the new rank's floor from
	/// index rank and its ceiling from index rank+1, and Start caps the profile's points at the
	/// last entry. As a public field, the inspector's array replaces this default of 14.
	/// </summary>
	public float[]				m_RankProgressionValues = new float[14];	
	public SRC_PopUpTallyFTUEStore m_PopUpFTUEStore;

	/// <summary>
	/// Starts at 5 so the first Update drops straight to -1 and stays idle until
	/// StartTallyAnimation sets 0 after its delay.
	/// </summary>
	private int					m_iTallyState = 5;
	private float				m_fSkillPointsGained;
	private float				m_fSkillPointsToReach;
	private int					m_iScore;
	private int					m_iEnemiesKilled;
	
	private ERangerRanks		m_eCurrentRank;
	private ERangerRanks		m_eNextRank;
	private PlayerProfile 		m_profile;
	/// <summary>
	/// Set in Start when a promotion was applied; tells the experience stage to play the rank-up
	/// sequence once the bar fills, and is cleared when it does.
	/// </summary>
	private bool				m_bRankingUp;
	
	private float				m_fSliderValue;
	private float				m_fTotalTime;
	/// <summary>
	/// Running values shown on screen, counted up from 0 toward the matching totals read in Start.
	/// </summary>
	private float				m_fLocalTime;
	private float				m_fTotalCoins;
	private float				m_fLocalCoins;
	private float				m_fTotalDistance;
	private float				m_fLocalDistance;
	private float				m_fLocalEnemiesKilled;
	private float				m_fLocalScore;
	private float				m_fLocalSkillPointsGained;
	private float				m_fLocalSliderValue;
	/// <summary>
	/// True while a stage's closing pulse tween is in flight, so each stage starts only one pulse;
	/// UpdateTallyAnimState clears it.
	/// </summary>
	private bool				playingTallyAnimTween = false;
	
	private EGameMode			gameMode;
	
	private CookeryBook m_CookeryBook;
	
	private string APPID = "YOUR_FACEBOOK_APP_ID";
	private string SECRETAPPID = "YOUR_FACEBOOK_APP_SECRET";
	private string profileID = "com.seldetro.cb1.";
	
	/// <summary>
	/// Write-only hook that lets other scripts move the state machine directly, for example to 5 so
	/// the next frame parks it at -1.
	/// </summary>
	public int TallyState { set{m_iTallyState = value;}}
	
	public CookeryBook CookeryBook{
		get{ return m_CookeryBook;}}

	/// <summary>
	/// Set only by the store-tutorial checks, which also lock the result buttons; Start resets both
	/// to false.
	/// </summary>
	private bool m_bFTUEStore1Mode;
	private bool m_bFTUEStore2Mode;

	public bool IsFTUEStore1Mode{
		get{ return m_bFTUEStore1Mode;}}

	public bool IsFTUEStore2Mode{
		get{ return m_bFTUEStore2Mode;}}

	/// <summary>
	/// Order matters here: the profile's starting rank, threshold and bar fraction are captured
	/// before the run's gains are added, so the bar later animates from the old value to the new
	/// one. Gains are then merged, a promotion is checked, points are capped, and everything is
	/// saved at the end.
	/// </summary>
	void Start()
	{
		// Ads are shown only once the ad manager reports it has initialized.
		if (AdMobManagerScript.m_initialized) 		
			AdMobManager.showAds();

		CookeryLibrary.Instance.Initialize();
		// The audio book is looked up by name; when it is missing, every later audio call is
		// skipped by the null checks instead of failing.
		m_CookeryBook = CookeryLibrary.Instance.GetBook("TallyAudio");
		if(m_CookeryBook == null)
		{
			Debug.LogWarning("TallyAudio Cookerybook is missing!");
		}

		EnableAllButtons(true);

		m_bFTUEStore1Mode = false;
		m_bFTUEStore2Mode = false;
		// Resets scaled time in case the previous scene left it paused; the tally counts use
		// Time.deltaTime and WaitForSeconds, and both stop at a scale of 0.
		Time.timeScale = 1.0f;
		m_profile 					= SaveGameManager.Instance.PlayerSlot;

		nickNameLabel.text 			= m_profile.Name;
		// Captured before this run's points are added, so the bar and labels start where the
		// previous session left them.
		m_fSkillPointsToReach 		= m_profile.NextLevelSkillPoints;
		m_eCurrentRank 				= m_profile.Rank;
		xpOwned.text 				= m_profile.SkillPoints.ToString("00");
		xpNeeded.text 				= m_fSkillPointsToReach.ToString("00");
		// Fraction of the current rank band already earned, e.g. previous threshold 100, next 300
		// and points 200 give (200-100)/(300-100) = 0.5; an empty or inverted band shows 0 instead
		// of dividing by zero.
		if(m_fSkillPointsToReach - m_profile.PrevLevelSkillPoints > 0f)
		{
			levelSlider.sliderValue = (m_profile.SkillPoints - m_profile.PrevLevelSkillPoints)/(m_fSkillPointsToReach - m_profile.PrevLevelSkillPoints) ;
		}
		else
		{
			levelSlider.sliderValue = 0f;
		}
		// Remembered start point; the experience stage sizes its per-frame slider step from the
		// gap between this value and the target.
		m_fLocalSliderValue  		= levelSlider.sliderValue;
		SetRankText(m_eCurrentRank);

		StartCoroutine(StartTallyAnimation(1.0f));
		if(m_CookeryBook)
		{
			m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eTallyInitAudio);
		}


		//Added for the endless mode Highscore
		gameMode = (EGameMode)PlayerPrefs.GetInt("GameMode", (int)EGameMode.Story);
		// A missing GameMode key counts as story and a missing PlayerDead key counts as a death,
		// so the win branch runs only when the run explicitly stored 0.
		int deathInt= PlayerPrefs.GetInt("PlayerDead", 1);
		bool isPlayerDead = deathInt == 1 ? true : false;

		// Zeroed first so every branch below starts from the same values before reading the run's
		// results.
		m_fSkillPointsGained		= 0;
		m_iScore					= 0;
		m_iEnemiesKilled			= 0;
		
		// Three branches: a death in endless, a death in story, and a won level. Each reads score,
		// points and kills, adds distance and points to the profile and rewards daily challenges,
		// but only a win shows the continue button, unlocks levels and updates achievements.
		if(isPlayerDead)
		{
			// WonLevel is left in PlayerPrefs for other scenes: 0 on any death, 1 in the win
			// branch.
			PlayerPrefs.SetInt("WonLevel", 0);
			m_profile.TotalNumberOfDeaths++;
			if (gameMode == EGameMode.Endless)
			{
				NGUITools.SetActive(continueBut,false);
				NGUITools.SetActive(distanceGroup,true);
				NGUITools.SetActive(timeGroup, false);
				
				m_iScore					= PlayerPrefs.GetInt("Score");
				m_fSkillPointsGained		= PlayerPrefs.GetFloat("SkillPointsGained");
				m_iEnemiesKilled			= PlayerPrefs.GetInt("EnemiesKilled");
				// This run's distance feeds both the lifetime total and the single-run record.
				float maxDistance = PlayerPrefs.GetFloat("Distance", 0);
				
				m_profile.TotalDistance += maxDistance;
				//update the longest single endless run
				if (m_profile.LongestSingleEndless < maxDistance){ 
					m_profile.LongestSingleEndless = maxDistance; 
				}
				
				//daily challenges
				DailyChallengesManager.Instance.RewardDailyChallenge(EDailyChallengeType.KillNumberOfEnemy,true);
				DailyChallengesManager.Instance.RewardDailyChallenge(EDailyChallengeType.RunNumberofMeters,true);
				DailyChallengesManager.Instance.RewardDailyChallenge(EDailyChallengeType.RunDistanceWithoutCollectingCredits,true);
				DailyChallengesManager.Instance.RewardDailyChallenge(EDailyChallengeType.RunCertainDistanceWithoutDamage,true);
				DailyChallengesManager.Instance.RewardDailyChallenge(EDailyChallengeType.KillAmountOfBosses,true);
				DailyChallengesManager.Instance.RewardDailyChallenge(EDailyChallengeType.CollectNumberOfCredits,true);

				// Endless gains are added here, before the promotion check further down reads the
				// profile's points.
				m_profile.SkillPoints += m_fSkillPointsGained;

				// The board id is the prefix plus a suffix picked from the stored scene name; an
				// unlisted scene reports to the bare prefix, and the cast truncates the distance
				// to a whole number.
				if(Social.localUser.authenticated){

					string maxdisname = profileID;
					string sceneName = PlayerPrefs.GetString("CurrentScene");
					switch (sceneName){
						case "Nova Prime_Ranger_T":
							maxdisname +="Endless1MaxDistance";
							break;
						case "Nova Prime_City":
							maxdisname +="Endless2MaxDistance";
							break;
						case "Nova Prime_Sector_B":
							maxdisname +="Endless3MaxDistance";
							break;
						case "Iphitos_Wildlands":
							maxdisname +="Endless4MaxDistance";
							break;
						case "Iphitos_Research_Facility":
							maxdisname +="Endless5MaxDistance";
							break;
						default:
							break;
					}
					Debug.Log("Leaderboard: "+maxdisname);

					// report score
					Social.ReportScore((long)maxDistance, maxdisname, (bool success) => {
						Debug.Log(success ? "score reported successfully" : "error reporting score");
					});
				}
			}
			else
			{
				NGUITools.SetActive(continueBut,false);
				NGUITools.SetActive(distanceGroup,false);
				NGUITools.SetActive(timeGroup, true);
				
				m_iScore					= PlayerPrefs.GetInt("Score");
				m_fSkillPointsGained		= PlayerPrefs.GetFloat("SkillPointsGained");
				m_iEnemiesKilled			= PlayerPrefs.GetInt("EnemiesKilled");
				float maxDistance = PlayerPrefs.GetFloat("Distance", 0);
				
				m_profile.TotalDistance 	+= maxDistance;
				
				
				//daily challenges
				DailyChallengesManager.Instance.RewardDailyChallenge(EDailyChallengeType.KillNumberOfEnemy,true);
				DailyChallengesManager.Instance.RewardDailyChallenge(EDailyChallengeType.RunNumberofMeters,true);
				DailyChallengesManager.Instance.RewardDailyChallenge(EDailyChallengeType.RunDistanceWithoutCollectingCredits,true);
				DailyChallengesManager.Instance.RewardDailyChallenge(EDailyChallengeType.RunCertainDistanceWithoutDamage,true);
				DailyChallengesManager.Instance.RewardDailyChallenge(EDailyChallengeType.KillAmountOfBosses,true);
				DailyChallengesManager.Instance.RewardDailyChallenge(EDailyChallengeType.CollectNumberOfCredits,true);
				m_profile.SkillPoints 		+= m_fSkillPointsGained;
			}
		}
		else
		{
			NGUITools.SetActive(continueBut,true);
			NGUITools.SetActive(distanceGroup,false);
			NGUITools.SetActive(timeGroup, true);
			
			m_iScore					= PlayerPrefs.GetInt("Score");
			m_fSkillPointsGained		= PlayerPrefs.GetFloat("SkillPointsGained");
			m_iEnemiesKilled			= PlayerPrefs.GetInt("EnemiesKilled");
			// A won level adds the stored distance straight to the lifetime total and leaves the
			// endless record untouched.
			m_profile.TotalDistance 	+= PlayerPrefs.GetFloat("Distance", 0);
			m_profile.SkillPoints 		+= m_fSkillPointsGained;
			PlayerPrefs.SetInt("WonLevel", 1);
			
			//add infinite ammo from level 2
			if(m_profile.LastLevelPlayed == ELevels.eChapter1Level1)
			{
				// After the first level is won, every consumable amount of -1 or below is raised
				// to 0; amounts of 0 or more are left as they are.
				foreach (Consumable.EType type in Enum.GetValues(typeof(Consumable.EType))) 
				{
					if(SaveGameManager.Instance.PlayerSlot.GetConsumableAmount(type) <= -1) 
					{
						SaveGameManager.Instance.PlayerSlot.SetConsumableAmount(type,0);
					}
				}
			}
			//update the last level unlocked
			if(m_profile.LastLevelPlayed > m_profile.LastLevelUnlocked)
			{
				// Keeps the highest level reached, so replaying an earlier level never lowers it.
				m_profile.LastLevelUnlocked = m_profile.LastLevelPlayed;
			}

			//daily challenges
			DailyChallengesManager.Instance.RewardDailyChallenge(EDailyChallengeType.KillNumberOfEnemy,true);
			DailyChallengesManager.Instance.RewardDailyChallenge(EDailyChallengeType.RunNumberofMeters,true);
			DailyChallengesManager.Instance.RewardDailyChallenge(EDailyChallengeType.RunDistanceWithoutCollectingCredits,true);
			DailyChallengesManager.Instance.RewardDailyChallenge(EDailyChallengeType.RunCertainDistanceWithoutDamage,true);
			DailyChallengesManager.Instance.RewardDailyChallenge(EDailyChallengeType.KillAmountOfBosses,true);
			DailyChallengesManager.Instance.RewardDailyChallenge(EDailyChallengeType.CollectNumberOfCredits,true);

			// Each chapter sends steps 1, 2 and 3 of its achievement from three of its levels, and
			// a few levels also send a one-off check event; unlisted levels, such as the third
			// level of chapters 1 to 4, report nothing.
			if(AchievementManager.Instance != null)
			{
				switch (m_profile.LastLevelPlayed)
				{
					case ELevels.eChapter1Level1:
						AchievementManager.Instance.UpdateAchievement(EAchievementType.Ranger, EAchievementEvent.DefaultEvent,1,0); break;
					case ELevels.eChapter1Level2:
						AchievementManager.Instance.UpdateAchievement(EAchievementType.Ranger, EAchievementEvent.DefaultEvent,2,0); break;
					case ELevels.eChapter1Level4:
						AchievementManager.Instance.UpdateAchievement(EAchievementType.Ranger, EAchievementEvent.DefaultEvent,3,0);
						AchievementManager.Instance.UpdateAchievement(EAchievementType.HastyRecruit, EAchievementEvent.HastyRecruitCheckTime,0,0);
						break;
					case ELevels.eChapter2Level1:
						AchievementManager.Instance.UpdateAchievement(EAchievementType.WhiteMarket, EAchievementEvent.DefaultEvent,1,0); break;
					case ELevels.eChapter2Level2:
						AchievementManager.Instance.UpdateAchievement(EAchievementType.WhiteMarket, EAchievementEvent.DefaultEvent,2,0); break;
					case ELevels.eChapter2Level4:
						AchievementManager.Instance.UpdateAchievement(EAchievementType.WhiteMarket, EAchievementEvent.DefaultEvent,3,0);
						AchievementManager.Instance.UpdateAchievement(EAchievementType.AccessDenied, EAchievementEvent.AccessDeniedCheckDodgeCount,0,0);
						break;
					case ELevels.eChapter3Level1:
						AchievementManager.Instance.UpdateAchievement(EAchievementType.WelcomeToTheJungle, EAchievementEvent.DefaultEvent,1,0); break;
					case ELevels.eChapter3Level2:
						AchievementManager.Instance.UpdateAchievement(EAchievementType.WelcomeToTheJungle, EAchievementEvent.DefaultEvent,2,0); break;
					case ELevels.eChapter3Level4:
						AchievementManager.Instance.UpdateAchievement(EAchievementType.WelcomeToTheJungle, EAchievementEvent.DefaultEvent,3,0);
						AchievementManager.Instance.UpdateAchievement(EAchievementType.SwiftLikeTheWind, EAchievementEvent.SwiftLikeTheWindCheckDamage,0,0);
						break;
					case ELevels.eChapter4Level1:
						AchievementManager.Instance.UpdateAchievement(EAchievementType.Outlandish, EAchievementEvent.DefaultEvent,1,0); break;
					case ELevels.eChapter4Level2:
						AchievementManager.Instance.UpdateAchievement(EAchievementType.Outlandish, EAchievementEvent.DefaultEvent,2,0);
						AchievementManager.Instance.UpdateAchievement(EAchievementType.IphitosCollector, EAchievementEvent.IphitosCollectorCheckCredits,0,0);
						break;
					case ELevels.eChapter4Level4:
						AchievementManager.Instance.UpdateAchievement(EAchievementType.Outlandish, EAchievementEvent.DefaultEvent,3,0); break;
					case ELevels.eChapter5Level1:
						AchievementManager.Instance.UpdateAchievement(EAchievementType.RangerElite, EAchievementEvent.DefaultEvent,1,0); break;
					case ELevels.eChapter5Level2:
						AchievementManager.Instance.UpdateAchievement(EAchievementType.RangerElite, EAchievementEvent.DefaultEvent,2,0); break;
					case ELevels.eChapter5Level3:
						AchievementManager.Instance.UpdateAchievement(EAchievementType.RangerElite, EAchievementEvent.DefaultEvent,3,0); break;
					default:
						break;
				}


			}
		}
		
		// Runs for a won level, using LastLevelPlayed to pick a story board. Levels not listed
		// report to the bare prefix.
		if(Social.localUser.authenticated && !isPlayerDead){			
			// check the level for the leaderboard
			string boardname = profileID;
			switch (m_profile.LastLevelPlayed)
			{
			case ELevels.eChapter1Level1:
				boardname +="Story01BestTime";	break;
			case ELevels.eChapter1Level2:
				boardname +="Story02BestTime";	break;
			case ELevels.eChapter1Level3:
				boardname +="Story03BestTime";	break;
			case ELevels.eChapter1Level4:
				boardname +="Story04BestTime";	break;
			case ELevels.eChapter2Level1:
				boardname +="Story05BestTime";	break;
			case ELevels.eChapter2Level2:
				boardname +="Story06BestTime";	break;
			case ELevels.eChapter2Level3:
				boardname +="Story07BestTime";	break;
			case ELevels.eChapter2Level4:
				boardname +="Story08BestTime";	break;
			case ELevels.eChapter3Level1:
				boardname +="Story09BestTime"; break;
			case ELevels.eChapter3Level2:
				boardname +="Story10BestTime"; break;
			case ELevels.eChapter3Level3:
				boardname +="Story11BestTime"; break;
			case ELevels.eChapter3Level4:
				boardname +="Story12BestTime"; break;
			case ELevels.eChapter4Level1:
				boardname +="Story13BestTime"; break;
			case ELevels.eChapter4Level2:
				boardname +="Story14BestTime"; break;
			case ELevels.eChapter4Level3:
				boardname +="Story15BestTime"; break;
			case ELevels.eChapter4Level4:
				boardname +="Story16BestTime"; break;
			case ELevels.eChapter5Level1:
				boardname +="Story17BestTime"; break;
			case ELevels.eChapter5Level2:
				boardname +="Story18BestTime"; break;
			case ELevels.eChapter5Level3:
				boardname +="Story19BestTime"; break;
			case ELevels.eChapter5Level4:
				boardname +="Story20BestTime"; break;
			default:
				break;
			}
			Debug.Log("Leaderboard: "+boardname);
			
			// Play time in seconds, truncated to a whole number by the cast to long.
			float playTime = PlayerPrefs.GetFloat("Time");
			// report score
			Social.ReportScore((long)playTime, boardname, (bool success) => {
				Debug.Log(success ? "score reported successfully" : "error reporting score");
			});
		}
		
		// Coins from the run go both to the spendable balance and to the lifetime total, for wins
		// and losses alike.
		m_profile.CreditsAmount 		+= PlayerPrefs.GetInt("Coins", 0);
		m_profile.TotalCreditsCollected += PlayerPrefs.GetInt("Coins", 0);


		// These totals are the targets the Update stages count toward.
		m_fTotalTime					= PlayerPrefs.GetFloat("Time");
		m_profile.TotalTimePlayed 		+= m_fTotalTime;
		m_fTotalCoins 					= PlayerPrefs.GetInt("Coins");
		m_fTotalDistance 				= PlayerPrefs.GetFloat("Distance", 0);
		
		// One step up, or the current rank at the top; at the top the comparison below is then
		// false and no promotion happens.
		m_eNextRank = ERangerRanks.eRecruit;		
		if (m_eCurrentRank != ERangerRanks.ePrimeCommander)
		{
			m_eNextRank = (ERangerRanks)m_eCurrentRank + 1;
		}
		else
		{
			m_eNextRank = m_eCurrentRank;
		}
		
		// Uses the threshold captured before the gains were added. At most one rank is gained per
		// results screen, even when points pass several thresholds, because the next rank is fixed
		// at current+1.
		if ((m_profile.SkillPoints >= m_fSkillPointsToReach) && (m_eCurrentRank < m_eNextRank))
		{
			m_bRankingUp = true;
			UpgradeRanger();
		}
		else
		{
			m_bRankingUp = false;
		}
		
		// post high score for Endless to server
		if (isPlayerDead && gameMode == EGameMode.Endless && Facebook_Handler.isUserLoggedInWithReAuthorization() && MonoSingleton<FetchFacebookData>.Instance != null)
		{
			// Only endless deaths with a logged-in Facebook handler post the run's score; the
			// previous PostedScore is only logged, then replaced by this run's score.
			int postScore = m_profile.PostedScore;
			Debug.Log("= postScore " +postScore+" m_iScore : "+m_iScore);
			MonoSingleton<FetchFacebookData>.Instance.SubmitScore(eRalletecLeaderboardItemType.MaxScore, m_iScore);
			m_profile.PostedScore = m_iScore;
			Debug.Log("=score posted on the server");
		}
		
		// A promotion takes priority; otherwise endless runs and won levels share the completion
		// ad, and only story deaths get the failure ad.
		GameObject autoAd;
		
		if (m_bRankingUp)
		{
			autoAd = playHavenLevelUpAd;					
		}
		else if (gameMode == EGameMode.Endless || !isPlayerDead)
		{
			autoAd = playHavenLevelCompletedAd;				
		}
		else
		{
			autoAd = playHavenLevelFailedAd;
		}
		
		if (autoAd)
		{
			// The message is delivered by method name to the components on the chosen object.
			autoAd.SendMessage("RequestPlayHavenContent");
		}
		
		//Added: choosing the correct soldier model for male and female characters
		if(SaveGameManager.Instance.PlayerSlot.Sex == ERangerSex.eFemale)
		{
			// Only the skin matching the saved sex is shown; a value other than these two leaves
			// both objects as they were placed in the scene.
			skinMale.SetActive (false);
			skinFemale.SetActive (true);
		}
		if(SaveGameManager.Instance.PlayerSlot.Sex == ERangerSex.eMale)
		{
			skinMale.SetActive (true);
			skinFemale.SetActive (false);
		}
		
		// Caps the stored points at the last threshold after the promotion check, so the points
		// stop growing at the top of the table.
		if (m_profile.SkillPoints > m_RankProgressionValues[m_RankProgressionValues.Length - 1])
		{
			m_profile.SkillPoints = m_RankProgressionValues[m_RankProgressionValues.Length - 1];
		}
		
		// Analytics are sent only when the manager instance exists and the helper resolves both
		// chapter and mission; -1 in either skips the event.
		if(RalletecMobileAnalyticsManager.getInstance())
		{
			
			int chapter, mission;
			AnalyticsHelper.SetChapterAndMission(out chapter, out mission);
			
			// Suffix for the level event: ";Yes" when the run stored PlayedBossBattle as 1,
			// otherwise ";No".
			string playedBossBattle = ";No";
			if (PlayerPrefs.GetInt("PlayedBossBattle", 0) == 1)
				playedBossBattle = ";Yes";
			
			
			if(chapter != -1 && mission != -1)
			{
				// The endless event carries distance and kills. Story events carry won or fail,
				// time, kills, score, points gained and the boss flag, all joined with semicolons,
				// e.g. C_2_Mission_3;Won;95.4;12;4500;30;No.
				if(chapter == 99) // endless mode
				{
					RalletecMobileAnalyticsManager.getInstance().SendEvent("Marathon_Result",
					                                                    "Chapter_1" +";"+ m_fTotalDistance.ToString() +";"+m_iEnemiesKilled.ToString(),
					                                                    "Coins", m_fTotalCoins.ToString(), PlayerPrefs.GetInt("Coins", 0).ToString());
				}
				else if(!isPlayerDead)
				{
					Debug.Log ("Stats: Sending C_" + chapter + "_Mission_" + mission+";Won;"+m_fTotalTime.ToString()+";"+m_iEnemiesKilled.ToString()+";"+m_iScore.ToString()+";"+m_fSkillPointsGained.ToString() +playedBossBattle);
					RalletecMobileAnalyticsManager.getInstance().SendEvent("Level_Result",
					                                                    "C_" + chapter + "_Mission_" + mission+";Won;"+m_fTotalTime.ToString()+";"+m_iEnemiesKilled.ToString()+";"+m_iScore.ToString()+";"+m_fSkillPointsGained.ToString() +playedBossBattle,
					                                                    "Coins", m_fTotalCoins.ToString(), PlayerPrefs.GetInt("Coins", 0).ToString());
				}
				else
				{
					Debug.Log ("Stats: Sending C_" + chapter + "_Mission_" + mission+";Fail;"+m_fTotalTime.ToString()+";"+m_iEnemiesKilled.ToString()+";"+m_iScore.ToString()+";"+m_fSkillPointsGained.ToString()+playedBossBattle);
					RalletecMobileAnalyticsManager.getInstance().SendEvent("Level_Result",
					                                                    "C_" + chapter + "_Mission_" + mission+";Fail;"+m_fTotalTime.ToString()+";"+m_iEnemiesKilled.ToString()+";"+m_iScore.ToString()+";"+m_fSkillPointsGained.ToString()+playedBossBattle,
					                                                    "Coins", m_fTotalCoins.ToString(), PlayerPrefs.GetInt("Coins", 0).ToString());
				}
				
			}
		}//if(RalletecMobileAnalyticsManager.getInstance())
		
		// Runs last so the merged results, promotion, rewards and point cap above are written
		// together.
		SaveGameManager.Instance.Save();
		SaveGameManager.Instance.Flush();

	}//void Start()
	
	/// <summary>
	/// Keeps the tally idle for the given delay, then enters stage 0 and starts the time-count
	/// audio.
	/// </summary>
	private IEnumerator StartTallyAnimation (float wait)
	{
		yield return new WaitForSeconds (wait);
		
		m_iTallyState = 0;
		if(m_CookeryBook)
		{
			m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eTallyTimeCountAudio);
		}
	}//private IEnumerator StartTallyAnimation ()
	
	/// <summary>
	/// Completion callback of the stage pulse tweens, reached by name through the tween's
	/// oncomplete. It moves to the next stage, starts that stage's audio and frees the next pulse.
	/// Entering stage 4 plays the experience audio, but that stage's pulse sets no callback, so the
	/// slider logic in Update leaves it.
	/// </summary>
	private void UpdateTallyAnimState()
	{
		m_iTallyState++;
		switch(m_iTallyState)
		{
		case 1:
			if(m_CookeryBook)
			{
				m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eTallyCreditsCountAudio);
			}
			break;
		case 2:
			if(m_CookeryBook)
			{
				m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eTallyEnemiesCountAudio);
			}
			break;
		case 3:
			if(m_CookeryBook)
			{
				m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eTallyScoreCountAudio);
			}
			break;						
		case 4:
			if(m_CookeryBook)
			{
				m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eTallyExperienceAudio);
			}
			break;
		}
		playingTallyAnimTween = false;
	}// private void UpdateTallyAnimState()
	
	/// <summary>
	/// Handles the back key, then runs the body for the current stage; each stage counts a local
	/// value toward its total and, once the total is reached, starts one pulse whose callback
	/// advances the stage.
	/// </summary>
	private void Update()
	{
		// On a first play the tutorial popup is accepted and the profile is flagged first; then
		// both story and endless return to the menu scene, while any other mode stays here.
		if (Input.GetKeyDown(KeyCode.Escape)) 
		{
			if(PlayerPrefs.GetInt("IsUserNotFirstTime",0) == 0)
			{
					Debug.Log("Back Key Implemented11111111");
					MonoSingleton<SRC_PopUpTallyFTUEStore>.Instance.TutorialAccepted();
					SaveGameManager.Instance.PlayerSlot.IsUserNotFirstTime = true;
			}
			
			
			if (gameMode == EGameMode.Endless)
			{
				Debug.Log("Back Key Implemented2222222");
				Application.LoadLevel("menu");

			}
			else if (gameMode == EGameMode.Story)
			{
				Application.LoadLevel("menu");
			}
		}
		
		// Story counts up play time and endless counts distance; each pulses its own label when
		// done.
		if(m_iTallyState == 0)
		{
			//TIME
			if(gameMode == EGameMode.Story)
			{
				if(m_fLocalTime < m_fTotalTime)
				{
					// The step is proportional to the total, so any total finishes in about
					// timeForAnimations seconds: a total of 500 over 2 seconds at 0.02 s frames
					// adds 5 a frame for 100 frames. Any overshoot is clamped to the total.
					m_fLocalTime += ((m_fTotalTime*Time.deltaTime)/timeForAnimations);
					if(m_fLocalTime > m_fTotalTime)
					{
						m_fLocalTime = m_fTotalTime;
					}
				}
				else 
				if(!playingTallyAnimTween)
				{
					playingTallyAnimTween = true;
					//Animations
					iTween.ScaleAdd(timeLabel.gameObject,
					                iTween.Hash("x", 10f,
					            "y", 10f,
					            "z", 10f,
					            "time", .2f,
					            "looptype", iTween.LoopType.pingPongOnce,
					            "oncomplete","UpdateTallyAnimState",
					            "oncompletetarget", gameObject));
				}
			}
			else // Endless
			{
				if(m_fLocalDistance < m_fTotalDistance)
				{
					m_fLocalDistance += ((m_fTotalDistance*Time.deltaTime)/timeForAnimations);
					if(m_fLocalDistance > m_fTotalDistance)
					{
						m_fLocalDistance = m_fTotalDistance;
					}
				}
				else
					if(!playingTallyAnimTween)
				{
					playingTallyAnimTween = true;
					//Animations
					iTween.ScaleAdd(distanceLabel.gameObject,
					                iTween.Hash("x", 10f,
					            "y", 10f,
					            "z", 10f,
					            "time", .2f,
					            "looptype", iTween.LoopType.pingPongOnce,
					            "oncomplete","UpdateTallyAnimState",
					            "oncompletetarget", gameObject));
				}
			}
			
			// Shown as minutes:seconds.milliseconds, e.g. 75.5 seconds gives 01:15.500; the
			// distance label is set from the total, not from the running value.
			TimeSpan localTime 	= TimeSpan.FromSeconds(m_fLocalTime);
			string timeCount	= string.Format("{0:D2}:{1:D2}.{2:D3}",localTime.Minutes, localTime.Seconds, localTime.Milliseconds);
			timeLabel.text 		= timeCount;
			distanceLabel.text 	= m_fTotalDistance.ToString("00"); 
		}
		
		//CREDITS
		if(m_iTallyState == 1)
		{
			// A total of 0 fails this test at once, so the stage goes straight to its pulse.
			if(m_fLocalCoins < m_fTotalCoins)
			{
				m_fLocalCoins += ((m_fTotalCoins*Time.deltaTime)/timeForAnimations);
				if(m_fLocalCoins > m_fTotalCoins)
				{
					m_fLocalCoins = m_fTotalCoins;
				}
			}
			else 
			if(!playingTallyAnimTween)
			{
				playingTallyAnimTween = true;
				//Animations
				iTween.ScaleAdd(creditsLabel.gameObject,
				                iTween.Hash("x", 10f,
				            "y", 10f,
				            "z", 10f,
				            "time", .2f,
				            "looptype", iTween.LoopType.pingPongOnce,
				            "oncomplete","UpdateTallyAnimState",
				            "oncompletetarget", gameObject));
			}
			// Formatting rounds the float, e.g. 12.6 shows as 0013.
			creditsLabel.text = m_fLocalCoins.ToString("0000");
		}
		
		//ENEMIES
		if(m_iTallyState == 2)
		{
			if(m_fLocalEnemiesKilled < m_iEnemiesKilled)
			{
				// Kills are an int total but are counted in a float, so partial steps add up
				// across frames.
				m_fLocalEnemiesKilled += ((m_iEnemiesKilled*Time.deltaTime)/timeForAnimations);
				if(m_fLocalEnemiesKilled > m_iEnemiesKilled)
				{
					m_fLocalEnemiesKilled = m_iEnemiesKilled;
				}
			}
			else 
			if(!playingTallyAnimTween)
			{
				playingTallyAnimTween = true;
				//Animations
				iTween.ScaleAdd(enemiesLabel.gameObject,
				                iTween.Hash("x", 10f,
				            "y", 10f,
				            "z", 10f,
				            "time", .2f,
				            "looptype", iTween.LoopType.pingPongOnce,
				            "oncomplete","UpdateTallyAnimState",
				            "oncompletetarget", gameObject));
			}
			enemiesLabel.text = m_fLocalEnemiesKilled.ToString("0000");
		}
		
		//SCORE
		if(m_iTallyState == 3)
		{
			// Counts the same way as the earlier stages; the score's pulse lasts 0.3 seconds
			// instead of 0.2.
			if(m_fLocalScore < m_iScore)
			{
				m_fLocalScore += ((m_iScore*Time.deltaTime)/timeForAnimations);
				if(m_fLocalScore > m_iScore)
				{
					m_fLocalScore = m_iScore;
				}
			}
			else 
			if(!playingTallyAnimTween)
			{
				playingTallyAnimTween = true;
				//Animations
				iTween.ScaleAdd(scoreLabel.gameObject,
				                iTween.Hash("x", 10f,
				            "y", 10f,
				            "z", 10f,
				            "time", .3f,
				            "looptype", iTween.LoopType.pingPongOnce,
				            "oncomplete","UpdateTallyAnimState",
				            "oncompletetarget", gameObject));
			}
			scoreLabel.text = m_fLocalScore.ToString("0000000");
		}// if(m_iTallyState == 3)
		//EXPERIENCE
		else if(m_iTallyState == 4)
		{
			// At the top rank this whole stage is skipped, and the state stays at 4.
			if(m_eCurrentRank != ERangerRanks.ePrimeCommander)
			{	
				if(m_fLocalSkillPointsGained < m_fSkillPointsGained)
				{
					m_fLocalSkillPointsGained += ((m_fSkillPointsGained*Time.deltaTime)/timeForAnimations);
					if(m_fLocalSkillPointsGained > m_fSkillPointsGained)
					{
						m_fLocalSkillPointsGained = m_fSkillPointsGained;
					}
				}
				else
				if(!playingTallyAnimTween)
				{
					// This pulse sets no completion callback, so playingTallyAnimTween stays set
					// and the stage does not advance through UpdateTallyAnimState.
					playingTallyAnimTween = true;
					//Animations
					iTween.ScaleAdd(expLabel.gameObject,
					                iTween.Hash("x", 10f,
					            "y", 10f,
					            "z", 10f,
					            "time", .3f,
					            "looptype", iTween.LoopType.pingPongOnce));
				}
				
					
				expLabel.text 		= m_fLocalSkillPointsGained.ToString("0000");
				xpOwned.text 		= m_profile.SkillPoints.ToString("00");
				xpNeeded.text 		= m_fSkillPointsToReach.ToString("00");
				
				// Target bar fraction from the profile's points, which already include this run's
				// gain; clamped to 1 so a promotion shows a full bar.
				m_fSliderValue = (m_profile.SkillPoints - m_profile.PrevLevelSkillPoints)/(m_fSkillPointsToReach - m_profile.PrevLevelSkillPoints) ;
				if(m_fSliderValue > 1.0f)
				{
					m_fSliderValue = 1.0f;
				}
				
				if(levelSlider.sliderValue < m_fSliderValue)
				{
					// The step covers the remaining gap from the remembered start in about
					// timeForAnimations seconds. A step under 0.001 is raised to 0.002 so small
					// gains still finish: a gap of 0.05 over 2 seconds at 0.02 s frames gives
					// 0.0005, which becomes 0.002.
					float sliderIncrease = ((m_fSliderValue - m_fLocalSliderValue) * Time.deltaTime)/timeForAnimations;
					if(sliderIncrease < .001f)
					{
						sliderIncrease = .002f;
					}
					
					levelSlider.sliderValue += sliderIncrease;
				}
				else
				if(levelSlider.sliderValue >= 1.0f && m_bRankingUp == true)
				{
					// Setting -1 parks Update while AnimRankUp plays. The rank, target and bar are
					// then reset to the new rank's band from the profile, so the stage refills
					// from 0 when it resumes.
					m_iTallyState = -1;
					m_eCurrentRank = m_profile.Rank;
					
					//Set the label to lvl1/10 XP or w/e the case may be
					m_fSkillPointsToReach = m_profile.NextLevelSkillPoints;
					xpNeeded.text = m_fSkillPointsToReach.ToString("00");
					levelSlider.sliderValue = 0;
					m_fLocalSliderValue  	= 0;
					
					// Speeds up the refill after a promotion; the promotion plays once, even when
					// the points also fill the new rank's bar.
					timeForAnimations /= 3;
					m_bRankingUp = false;
					
					logoRankUp.gameObject.SetActive(true);
					ActiveAnimation.Play(logoRankUp, "Tally_RankUp_Logo", AnimationOrTween.Direction.Forward);
					ActiveAnimation.Play(blackTextRankUp, "Tally_RankUp", AnimationOrTween.Direction.Forward);
					
					if(m_CookeryBook)
					{
						m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eTallyPromotionAudio);
					}
					StartCoroutine(AnimRankUp());
				}																
				else if(levelSlider.sliderValue < 1.0f && levelSlider.sliderValue >= m_fSliderValue && m_fLocalSkillPointsGained >= m_fSkillPointsGained)
				{
					m_iTallyState = 5; // Activates the button state -> it will be pressable
				}						
			}//if(not ePrime)
		} // if(m_iTallyState == 4)
		else if(m_iTallyState == 5)
		{
			// Lasts one frame and drops to idle; the initial value of 5 also passes through here.
			m_iTallyState = -1;
		}// m_iTallyState == 5
		
	}// public void Update()
	
	/// <summary>
	/// After 0.2 s the rank labels switch to the new rank, after 2.8 s more the animated label's
	/// pivot moves left, and after 1 s more stage 4 resumes to refill the bar. In endless mode the
	/// rank-up logo is hidden again at that point.
	/// </summary>
	private IEnumerator AnimRankUp ()
	{
		yield return new WaitForSeconds (0.2f);
		
		SetRankText(m_profile.Rank);
		yield return new WaitForSeconds (2.8f);
		
		nextRankAnim.gameObject.GetComponent<UILabel>().pivot = UIWidget.Pivot.Left;
		yield return new WaitForSeconds(1.0f);
		m_iTallyState = 4;
		
		if(gameMode == EGameMode.Endless)
		{
			logoRankUp.gameObject.SetActive(false);
		}
		
	}//private IEnumerator AnimRankUp () 
	
	/// <summary>
	/// Sets the localisation keys of the current-rank, next-rank and animated labels, then
	/// relocalises all three. The top rank hides the next-rank label and its title and shows -- for
	/// the points needed; a value not listed leaves the keys as they were.
	/// </summary>
	public void SetRankText(ERangerRanks current)
	{
		switch (current)
		{
			case ERangerRanks.eRecruit:
				rankLabel.key = "Avatar_Title_Rank_Recluit";
				nextRank.key = "Avatar_Title_Rank_Cadet";
				nextRankAnim.key = "Avatar_Title_Rank_Recluit";
				break;
		
			case ERangerRanks.eCadet:
				rankLabel.key = "Avatar_Title_Rank_Cadet";
				nextRank.key = "Avatar_Title_Rank_Ranger1stClass";
				nextRankAnim.key = "Avatar_Title_Rank_Cadet";
				break;		
		
			case ERangerRanks.eRanger1:
				rankLabel.key = "Avatar_Title_Rank_Ranger1stClass";
				nextRank.key = "Avatar_Title_Rank_Sergeant";
				nextRankAnim.key = "Avatar_Title_Rank_Ranger1stClass";
				break;
		
			case ERangerRanks.eSergeant:
				rankLabel.key = "Avatar_Title_Rank_Sergeant";
				nextRank.key = "Avatar_Title_Rank_Lieutenant";
				nextRankAnim.key = "Avatar_Title_Rank_Sergeant";
				break;
		
			case ERangerRanks.eLieutenant:
				rankLabel.key = "Avatar_Title_Rank_Lieutenant";
				nextRank.key = "Avatar_Title_Rank_Captain";
				nextRankAnim.key = "Avatar_Title_Rank_Lieutenant";
				break;
		
			case ERangerRanks.eCaptain:
				rankLabel.key = "Avatar_Title_Rank_Captain";
				nextRank.key = "Avatar_Title_Rank_Colonel";
				nextRankAnim.key = "Avatar_Title_Rank_Captain";
				break;		
		
			case ERangerRanks.eColonel:
				rankLabel.key = "Avatar_Title_Rank_Colonel";
				nextRank.key = "Avatar_Title_Rank_General";
				nextRankAnim.key = "Avatar_Title_Rank_Colonel";
				break;
		
			case ERangerRanks.eGeneral:
				rankLabel.key = "Avatar_Title_Rank_General";
				nextRank.key = "Avatar_Title_Rank_PrimeCommander";
				nextRankAnim.key = "Avatar_Title_Rank_General";
				break;
		
			case ERangerRanks.ePrimeCommander:
				rankLabel.key = "Avatar_Title_Rank_PrimeCommander";
				nextRankAnim.key = "Avatar_Title_Rank_PrimeCommander";
				nextRank.gameObject.SetActive(false);
				nextRankTitle.gameObject.SetActive(false);
				xpNeeded.text = "--";
				break;
		}//switch
		
		rankLabel.Localize();
		nextRank.Localize();
		nextRankAnim.Localize(); 
		
	}//public void SetRankText(ERangerRanks current)
	
	/// <summary>
	/// Applies exactly one rank step: writes the new rank, moves the profile's band to that rank's
	/// thresholds except at the top, and grants the rank's reward. Start calls it before the point
	/// cap and the save.
	/// </summary>
	private void UpgradeRanger()
	{
		Debug.LogWarning("Ranking UP! New rank is:"+(m_eNextRank));
		m_profile.Rank = m_eNextRank;
		if(m_profile.Rank != ERangerRanks.ePrimeCommander)
		{
			// Example: if the new rank's value is 3, the band becomes m_RankProgressionValues[3]
			// to [4], so the table must hold at least rank+2 entries.
			m_profile.PrevLevelSkillPoints = m_RankProgressionValues[(int)m_eNextRank];
			m_profile.NextLevelSkillPoints = m_RankProgressionValues[(int)m_eNextRank+1];
		}
		
		int amount = 0;
		switch(m_profile.Rank)
		{
			// Each rank adds credits, also counted in the lifetime total, plus jewels; the captain
			// reward also adds 5 health gel to the current amount. A promotion to recruit grants
			// nothing.
			case ERangerRanks.eCadet:
				m_profile.CreditsAmount += 1000;
				m_profile.TotalCreditsCollected += 1000;
				m_profile.JewelsAmount += 1; 
				break;
			case ERangerRanks.eRanger1:
				m_profile.CreditsAmount += 1500;
				m_profile.TotalCreditsCollected += 1500;
				m_profile.JewelsAmount += 2; 
				break;
			case ERangerRanks.eSergeant:
				m_profile.CreditsAmount += 2000;
				m_profile.TotalCreditsCollected += 2000;
				m_profile.JewelsAmount += 3; 
				break;
			case ERangerRanks.eLieutenant:
				m_profile.CreditsAmount += 2500;
				m_profile.TotalCreditsCollected += 2500;
				m_profile.JewelsAmount += 4; 
				break;
			case ERangerRanks.eCaptain:
				amount = m_profile.GetConsumableAmount(Consumable.EType.HealthGel) + 5;
				m_profile.SetConsumableAmount(Consumable.EType.HealthGel,amount);
				m_profile.CreditsAmount += 3000;
				m_profile.TotalCreditsCollected += 3000;
				m_profile.JewelsAmount += 5; 
				break;
			case ERangerRanks.eColonel:
				m_profile.CreditsAmount += 3500;
				m_profile.TotalCreditsCollected += 3500;
				m_profile.JewelsAmount += 6; 
				break;
			case ERangerRanks.eGeneral:
				m_profile.CreditsAmount += 4000;
				m_profile.TotalCreditsCollected += 4000;
				m_profile.JewelsAmount += 8; 
				break;
			case ERangerRanks.ePrimeCommander:
				m_profile.CreditsAmount += 5000;
				m_profile.TotalCreditsCollected += 5000;
				m_profile.JewelsAmount += 10; 
				break;
		}
	}//private void UpgradeRanger()
	
	/// <summary>
	/// Turning off the box collider stops the button from receiving clicks, and UpdateColor shows
	/// the matching look; a null button is ignored.
	/// </summary>
	private void EnableButton(GameObject button, bool bValue)
	{
		if(button != null)
		{
			BoxCollider currentButtonCollider = button.GetComponent<BoxCollider>();	
			
			if(currentButtonCollider)
				currentButtonCollider.enabled = bValue;
			button.GetComponent<UIButton>().UpdateColor(bValue, true);
		}
	}
	
	/// <summary>
	/// Start uses this to unlock all four result buttons, and the store-tutorial checks use it to
	/// lock them.
	/// </summary>
	public void EnableAllButtons(bool bValue)
	{
		EnableButton(facebookBut, bValue);
		EnableButton(retryBut, bValue);
		EnableButton(mainMenuBut, bValue);
		EnableButton(continueBut, bValue);
	}
	
	//Method to check for FTUE Store - crumpled up the same code from SRC_PopUpTallyFTUEStore - 22-Jul-2014
	private void CheckFTUEStore1(PlayerProfile profile)
	{
		// Enters store-tutorial mode 1 and locks the buttons only after the first level, when that
		// tutorial is not done and fewer than 99 credit magnets are held.
		if(profile.LastLevelPlayed == ELevels.eChapter1Level1)
		{
			if (!profile.IsFTUEStore1Done && profile.GetConsumableAmount(Consumable.EType.CreditMagnet) < 99)
			{							
				m_bFTUEStore1Mode = true;
				EnableAllButtons(false);
			}
		}
	}

	private void CheckFTUEStore2(PlayerProfile profile)
	{
		// Mode 2 needs the second level, an unfinished second tutorial and the magnet boost
		// upgrade still at level 0.
		if(profile.LastLevelPlayed == ELevels.eChapter1Level2)
		{
			if (!profile.IsFTUEStore2Done && profile.GetUpgradeLevel(Upgrade.EType.MagnetBoost) == 0)
			{		
				m_bFTUEStore2Mode = true;
				EnableAllButtons(false);
			}
		}
	}
	
	//Coroutine to wait 1 sec. before showing the FTUE Store (if applicable) - crumpled up from SRC_PopUpTallyFTUEStore - 22-Jul-2014
	public IEnumerator ShowPopUpFTUEStore()
	{
		// Waits one scaled second and then activates the store popup; callers must run it with
		// StartCoroutine.
		yield return new WaitForSeconds(1.0f);
		
		m_PopUpFTUEStore.gameObject.SetActive(true);
	}
}

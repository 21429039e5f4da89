/*
 * Posts a game result to the user's feed on click and handles the reply. OnClick builds a
 * localized message from the saved game mode: endless runs use distance and a scene title, and
 * other modes use mission time, chapter title and mission number. completionHandler writes the
 * outcome to the label and switches the share dialog to close-only. On success it pays the posting
 * reward, or, past the limit, only sends analytics. A daily count and a has-posted flag in
 * PlayerPrefs limit the reward.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FacebookPost : MonoBehaviour 
{		
	public GameObject post_widget;
	public UILabel label;
	
	static Dictionary<string, int> fl;	
	
	void completionHandler( string error, object result )
	{
		if (error != null) 
		{
			label.text = error;
			Debug.LogError(error);
		} 
		else 
		{
			label.text = string.Format(Localization.Localize("Facebook_Post_Successful"));
		}

		// The dialog turns close-only for both success and error, before the early return on
		// error.
		MonoSingleton<FacebookShareButton>.Instance.yesButton.SetActive(false);
		MonoSingleton<FacebookShareButton>.Instance.noButton.SetActive(false);
		MonoSingleton<FacebookShareButton>.Instance.closeButton.SetActive(true);

		if (error != null)
			return;

		// Pays only while postsToday is below the daily maximum and FacebookHasPosted is 0.
		// Example: with max 3, postsToday 2 and hasPosted 0, the reward is paid and 3 and 1 are
		// stored; later posts then take the no-reward branch while that key stays 1.
		int postsToday = PlayerPrefs.GetInt ("FacebookPostsToday", 0);
		int hasPosted = PlayerPrefs.GetInt ("FacebookHasPosted", 0);
		int maxPosts = FacebookTallyManager.Instance.MaxNumberOfFacebookPostsPerDay;
		if (postsToday >= maxPosts || hasPosted == 1) {
			Debug.Log ("MAX POSTING REACHED");
			if(RalletecMobileAnalyticsManager.getInstance() != null)
			{
				int currentChapter = 0;
				int currentMission = 0;

				AnalyticsHelper.SetChapterAndMission(out currentChapter, out currentMission);
				
				// A chapter or mission of -1 skips analytics. Chapter 99 reports a marathon share;
				// other chapters report a level share tagged won or lost from WonLevel.
				if (currentChapter != -1 && currentMission != -1)
				{
					if(currentChapter == 99)
					{
						RalletecMobileAnalyticsManager.getInstance().SendEvent("Marathon_Share", "Chapter_1");
					}
					else if (PlayerPrefs.GetInt("WonLevel", 0) == 1)
					{
						RalletecMobileAnalyticsManager.getInstance().SendEvent("Level_Share", "C_"+currentChapter+"_Mission_"+currentMission+";Won_Shared");
					}
					else
					{
						RalletecMobileAnalyticsManager.getInstance().SendEvent("Level_Share", "C_"+currentChapter+"_Mission_"+currentMission+";Lost_Shared");
					}
				}
			}
		} else {
			PlayerProfile playerSlot = SaveGameManager.Instance.PlayerSlot;
			int creditReward = FacebookTallyManager.Instance.FacebookPostRewardCredits;
			// Both the spendable balance and the lifetime total grow by the reward, and the
			// lifetime total is sent with the analytics event below.
			playerSlot.CreditsAmount += creditReward;
			playerSlot.TotalCreditsCollected += creditReward;
			PlayerPrefs.SetInt ("FacebookPostsToday", ++postsToday);
			PlayerPrefs.SetInt ("FacebookHasPosted", 1);
			SaveGameManager.Instance.Save ();
			SaveGameManager.Instance.Flush ();
			Debug.Log ("Added " + creditReward + " credits for Facebook Posting, times today: " + postsToday);			
			FacebookTallyManager.Instance.facebookGemRewardGO.SetActive(true);

			if(RalletecMobileAnalyticsManager.getInstance() != null)
			{
				int currentChapter = 0;
				int currentMission = 0;
				
				AnalyticsHelper.SetChapterAndMission(out currentChapter, out currentMission);
				
				if (currentChapter != -1 && currentMission != -1)
				{
					if(currentChapter == 99)
					{
						RalletecMobileAnalyticsManager.getInstance().SendEvent("Marathon_Share", "Chapter_1", "Coins", creditReward.ToString(), playerSlot.TotalCreditsCollected.ToString());
					}
					else if (PlayerPrefs.GetInt("WonLevel", 0) == 1)
					{
						RalletecMobileAnalyticsManager.getInstance().SendEvent("Level_Share", "C_"+currentChapter+"_Mission_"+currentMission+";Won_Shared", "Coins", creditReward.ToString(), playerSlot.TotalCreditsCollected.ToString());
					}
					else
					{
						RalletecMobileAnalyticsManager.getInstance().SendEvent("Level_Share", "C_"+currentChapter+"_Mission_"+currentMission+";Lost_Shared", "Coins", creditReward.ToString(), playerSlot.TotalCreditsCollected.ToString());
					}
				}
			}
		}
	}
	
	void OnClick()
	{	
		// Nothing is posted and the label stays unchanged unless the Android session is valid.
		if (FacebookAndroid.isSessionValid()) 
		{
			label.text = string.Format(Localization.Localize("Facebook_Posting"));
			
			EGameMode mode = (EGameMode)PlayerPrefs.GetInt("GameMode", 0);
			string message = string.Empty;
			string summary = string.Empty;
			if (mode == EGameMode.Endless)
			{
				// An unlisted scene leaves sceneName as string.Empty.
				string sceneName = string.Empty;
				switch( PlayerPrefs.GetString("CurrentScene"))
				{
				case "Nova Prime_Ranger_T":
					sceneName = "Endless_01";
					break;
					
				case "Nova Prime_City":
					sceneName = "Endless_02";
					break;
					
				case "Nova Prime_Sector_B":
					sceneName = "Endless_03";
					break;
					
				case "Iphitos_Wildlands":
					sceneName = "Endless_04";
					break;
					
				case "Iphitos_Research_Facility":
					sceneName = "Endless_05";
					break;
				}
				
				// The stored float is truncated toward zero, so 152.9 posts as 152.
				int distance = (int)PlayerPrefs.GetFloat ("Distance", 0);
				string locale = string.Format(Localization.Localize(sceneName));
				message = string.Format(Localization.Localize("Facebook_Post_Endless"), distance, locale);
				summary = string.Format(Localization.Localize("Facebook_Post_Endless2"));
			}
			else
			{
				string levelName = string.Empty;
				// Each chapter's four levels share one chapter-title key. Any other level leaves
				// levelName empty.
				switch(SaveGameManager.Instance.PlayerSlot.LastLevelPlayed)
				{
				case ELevels.eChapter1Level1:
				case ELevels.eChapter1Level2:
				case ELevels.eChapter1Level3:
				case ELevels.eChapter1Level4:
					levelName = "LevelSelection_Chapter_Title_1";
					break;
				case ELevels.eChapter2Level1:
				case ELevels.eChapter2Level2:
				case ELevels.eChapter2Level3:
				case ELevels.eChapter2Level4:
					levelName = "LevelSelection_Chapter_Title_2";
					break;
				case ELevels.eChapter3Level1:
				case ELevels.eChapter3Level2:
				case ELevels.eChapter3Level3:
				case ELevels.eChapter3Level4:
					levelName = "LevelSelection_Chapter_Title_3";
					break;
				case ELevels.eChapter4Level1:
				case ELevels.eChapter4Level2:
				case ELevels.eChapter4Level3:
				case ELevels.eChapter4Level4:
					levelName = "LevelSelection_Chapter_Title_4";
					break;
				case ELevels.eChapter5Level1:
				case ELevels.eChapter5Level2:
				case ELevels.eChapter5Level3:
				case ELevels.eChapter5Level4:
					levelName = "LevelSelection_Chapter_Title_5";
					break;
				}
				
				string locale = string.Format(Localization.Localize(levelName));
				float missionTime = PlayerPrefs.GetFloat ("Time");
				TimeSpan t = TimeSpan.FromSeconds(missionTime);
				// Example: 83.5 seconds gives 01:23.500. TimeSpan.Minutes excludes whole hours, so
				// 3700 seconds gives 01:40.000.
				string timestr = string.Format("{0:D2}:{1:D2}.{2:D3}",t.Minutes,t.Seconds,t.Milliseconds);
				// The level enum less one (eNoLevel comes first), modulo 4, plus one gives the
				// mission (1 to 4) within its chapter, assuming four levels per chapter in order.
				message= string.Format(Localization.Localize("Facebook_Post_Story"), timestr, locale, ((int)SaveGameManager.Instance.PlayerSlot.LastLevelPlayed - 1) % 4 + 1);
				summary = string.Format(Localization.Localize("Facebook_Post_Story2"));
			}
			
			// The reply, success or error, arrives at completionHandler.
			Facebook.instance.postMessageWithLinkAndLinkToImage( message, "https://fanpage.example/game", summary, "http://media.example/game/icon.png", summary, completionHandler );
			Debug.Log(message);
			Debug.Log(summary);
		}
	}
}

/*
 * Runs the after-game tally screen. In endless mode it shows a leaderboard: friends' scores from
 * FetchFacebookData when Facebook_Handler reports a re-authorized login, or otherwise a single
 * "You" row with the local score and a connect button. In other modes it hides the leaderboard and
 * shows the share button only when logged in. While enabled it listens to Facebook_Handler's
 * static events. A re-authorized login grants a one-time credit reward, submits the saved score if
 * it beats the posted one, and reloads the leaderboard. Loading is gated by two per-type flag
 * arrays and finished by dataLoadedCallback.
 */
using UnityEngine;
/// <summary>
/// FacebookTallyManager : MonoSingleton class for Facebook leaderboard feature
/// </summary>
public class FacebookTallyManager : MonoSingleton<FacebookTallyManager>
{
	
	
	#region GUI Variables
	public int MaxNumberOfFacebookPostsPerDay = 5;
	/// <summary>
	/// Only used to format the share label text in Start.
	/// </summary>
	public int FacebookPostRewardCredits = 50;
	public UILabel FacebookPostRewardCreditsLabel;
	public GameObject facebookGemRewardGO;
	
	public UILabel widget_name;
	
	public GameObject popup_dialog;
	public GameObject yesButton;
	public GameObject noButton;
	public GameObject closeButton;
	public  UILabel popup_text;
	
	//Day and world leaderBoard
	private int m_CurrentlyDisplayLeaderboardIndex;
	private bool requestActive = false;
	/// <summary>
	/// Indexed by the leaderboard type's integer value. An entry becomes true once
	/// dataLoadedCallback reports that type, and LoadLeaderboardData then refuses to reload it.
	/// </summary>
	private bool[] m_isLeaderBoardDataisUpdated;
	/// <summary>
	/// True for a type while its load is pending between LoadLeaderboardData and
	/// dataLoadedCallback.
	/// </summary>
	private bool[] m_isDatadownloadingStarted;

	public GameObject table;
	public GameObject friend_prefab;
	public GameObject no_friends;
	public UILabel leaderboardName;
	public GameObject loading;

	
	public GameObject FB_ConnectToLeaderBoard;
	public GameObject FB_popup;
	public GameObject FB_closeButton;
	public GameObject FB_Share_Btn;
	
	public UILabel fb_popup_text;
	public GameObject GiftCoinsObj;
	public GameObject LeaderboardObj;
	
	private EGameMode gameMode;
	
	public GameObject RangerLogo;
	public GameObject Ranger;
	#endregion
	
	private void Start()
	{
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Start sets this flag, so it is cleared every time the screen loads.
		PlayerPrefs.SetInt("FacebookHasPosted", 0);   // this means we havent posted yet today
		// A missing key reads as 0 and is then cast to EGameMode.
		gameMode = (EGameMode)PlayerPrefs.GetInt("GameMode",0);
		FacebookPostRewardCreditsLabel.text = string.Format( Localization.Localize("TallyScreen_Share_WinGems"), FacebookPostRewardCredits);
		if(gameMode == EGameMode.Endless){
			LeaderboardObj.SetActive(true);
			RangerLogo.SetActive(false);
			Ranger.SetActive(true);
			m_CurrentlyDisplayLeaderboardIndex = 0;
			if(FetchFacebookData.Instance != null)
			leaderboardName.text = FetchFacebookData.Instance.m_LeaderboardArrayList[m_CurrentlyDisplayLeaderboardIndex].ToString();
			
			// Holds one entry, so only a leaderboard type whose integer value is 0 can be looked
			// up in LoadLeaderboardData and dataLoadedCallback.
			m_isLeaderBoardDataisUpdated = new bool[1]; // size of the facebook Leaderboard array list item
			for( int i = 0 ; i < m_isLeaderBoardDataisUpdated.Length ; i++)
				m_isLeaderBoardDataisUpdated[i] = false;
			
			m_isDatadownloadingStarted = new bool[1];
			for( int i = 0 ; i < m_isDatadownloadingStarted.Length ; i++)
				m_isDatadownloadingStarted[i] = false;
			
			//Check if the User is logged into Facebook
			if(Facebook_Handler.isUserLoggedInWithReAuthorization()){
				Debug.Log("FB_ConnectToLeaderBoard false loading leaderboard data");
				FB_ConnectToLeaderBoard.SetActive(false);
				m_CurrentlyDisplayLeaderboardIndex = 0;
				LoadLeaderboardData(eRalletecLeaderboardItemType.MaxScore);
			}else{
				//Add the player score
				GameObject instance = NGUITools.AddChild(table, friend_prefab);
				instance.transform.FindChild("Name").GetComponent<UILabel>().text = Localization.Localize("You_text");
				instance.transform.FindChild("Ranking").GetComponent<UILabel>().text = "?";
				instance.transform.FindChild("Score").GetComponent<UILabel>().text = PlayerPrefs.GetInt("Score").ToString();
				
				FB_ConnectToLeaderBoard.SetActive(true);
				FB_Share_Btn.SetActive(false);
				Debug.Log("FB_ConnectToLeaderBoard true");
			}
			
			// The gift offer stays visible until fbLoginWithReAuth sets loginReward to 1.
			if(PlayerPrefs.GetInt("loginReward",0) == 0 ){
				GiftCoinsObj.SetActive(true);
			}else{
				GiftCoinsObj.SetActive(false);
			}
			
		}else{
			LeaderboardObj.SetActive(false);
			RangerLogo.SetActive(true);
			Ranger.SetActive(false);
			if(Facebook_Handler.isUserLoggedInWithReAuthorization()){
				FB_Share_Btn.SetActive(true);
			}else{
				FB_Share_Btn.SetActive(false);
			}
		}
	}
	
	private void FixedUpdate()
	{
		return;
	}
	
	
	/*
	 * Facebook Code
	 */
	
	private void OnEnable()
	{
		// The events are static, so every handler added here is removed in OnDisable to stop a
		// disabled screen from still receiving login results.
		Facebook_Handler.fbUserLoginFailed += fbLoginFailed;
		Facebook_Handler.fbUserLogout += fbLogout;
		Facebook_Handler.fbUserLoginWithReAuth += fbLoginWithReAuth;
		Facebook_Handler.fbUserLoginWithoutReAuth += fbLoginWithoutReAuth;
		Facebook_Handler.fbNetworkError += fbNetworkNotAvailable;
	}
	
	void OnDisable()
	{
		Debug.Log("FB ingame menu controller OnDisable");
		Facebook_Handler.fbUserLoginFailed -= fbLoginFailed;
		Facebook_Handler.fbUserLogout -= fbLogout;
		Facebook_Handler.fbUserLoginWithReAuth -= fbLoginWithReAuth;
		Facebook_Handler.fbUserLoginWithoutReAuth -= fbLoginWithoutReAuth;
		Facebook_Handler.fbNetworkError -= fbNetworkNotAvailable;
	}
	
	private void fbNetworkNotAvailable()
	{
		ShowFBPopup("Facebook_no_internet", true);
	}
	
	private void fbLoginFailed(string error)
	{
		ShowFBPopup("Facebook_Login_Failed", true);
	}
	
	
	private void fbLogout()
	{
		Debug.Log("==fbLogout ===");
	}
	
	private void fbLoginWithoutReAuth()
	{
		Debug.Log("==fbLoginWithoutReAuth ===");
	}
	
	private void fbLoginWithReAuth()
	{
		Debug.Log("==fbLoginWithReAuth");
		// One-time reward. It adds 50 credits to the save slot, mirrors the total into "Credits",
		// and sets loginReward so neither this branch nor the gift banner repeats.
		if(PlayerPrefs.GetInt("loginReward",0) == 0 ){
			SaveGameManager.Instance.PlayerSlot.CreditsAmount = SaveGameManager.Instance.PlayerSlot.CreditsAmount+ 50;
			PlayerPrefs.SetFloat("Credits", SaveGameManager.Instance.PlayerSlot.CreditsAmount);
			PlayerPrefs.SetInt("loginReward",1);
			
		}
		
		FetchFacebookData.Instance.GetFBProfile();
		m_CurrentlyDisplayLeaderboardIndex = 0;
		FB_ConnectToLeaderBoard.SetActive(false);
		FB_popup.SetActive(false);
		FB_Share_Btn.SetActive(true);
		
		Debug.Log("== showLeaderBoardAfterLoggedin : ");
		
		int m_iScore = PlayerPrefs.GetInt("Score");
		
		Debug.Log("==user is logged in with fbLoginWithReAuth");
		
		if (FetchFacebookData.Instance != null) {
			int postScore = SaveGameManager.Instance.PlayerSlot.PostedScore;
			Debug.Log ("= talley manager postScore " + postScore+" m_iScore : "+m_iScore);
			// A score is submitted only when it beats the posted one. For example, local 1200
			// against posted 900 submits 1200 and records 1200, while an equal 900 is not resent.
			if (m_iScore > postScore) {
				FetchFacebookData.Instance.SubmitScore(eRalletecLeaderboardItemType.MaxScore, m_iScore);
				SaveGameManager.Instance.PlayerSlot.PostedScore = m_iScore;
				Debug.Log ("=score posted on the server from the face book tally manager");
			}
		}
		
		LoadLeaderboardData(eRalletecLeaderboardItemType.MaxScore);
	}
	
	public void LoggIntoFacebookAccount()
	{
		Debug.Log("== Tallymanager facebook login btn press : ");
		// The outcome comes back asynchronously through the Facebook_Handler events subscribed in
		// OnEnable.
		Facebook_Handler.Instance.FB_Login();
	}
	/*
	 * Facebook Code end
	 */
	
	
	/*
	 * Leaderboard fetch code
	 */
	void LoadLeaderboardData(eRalletecLeaderboardItemType type)
	{
		Debug.Log("== tally LoadLeaderboardData type "+type+" vlaue "+m_isLeaderBoardDataisUpdated[(int)type] );
		// A type is reloaded only if it has neither finished loading nor started downloading.
		if(m_isLeaderBoardDataisUpdated[(int)type] == false && m_isDatadownloadingStarted[(int)type] == false){
			// Clears the started flag of every type, ignoring the argument, before this type's
			// flag is set.
			ResetDownloadStartedFlags((int)type);
			m_isDatadownloadingStarted[(int)type] = true;
			FetchFacebookData.Instance.RestFetchedScore();
			
			
			//Destroy all widgets
			Debug.Log("== tally LoadLeaderboardData  table.transform.childCount "+table.transform.childCount );
			for (int i = 0; i < table.transform.childCount; i++) {
				NGUITools.DestroyImmediate(table.transform.GetChild(i).gameObject);
			}
			
			table.GetComponent<UITable>().Reposition();
			
			// A loading indicator is added as the table's child until FetchFacebookData fills the
			// rows.
			NGUITools.AddChild(table, loading);
			table.GetComponent<UITable>().Reposition();
			// Invoke by method name cannot pass arguments, so the type is kept in tempType for
			// loadScore to read two seconds later. Renaming loadScore would stop the call without
			// a compile error.
			tempType = type;
			Invoke("loadScore", 2);
		}	
	}
	
	public void loadScore(){
		FetchFacebookData.Instance.RestFetchedScore();
		// FetchFacebookData fills the table from the prefab and then calls dataLoadedCallback with
		// the type's integer value.
		FetchFacebookData.Instance.LoadHighScore(tempType, table, friend_prefab, dataLoadedCallback);
	}
	
	private void ResetDownloadStartedFlags(int type)
	{
		for( int i = 0 ; i < m_isDatadownloadingStarted.Length ; i++)
		{
			m_isDatadownloadingStarted[i] = false;
		}
	}
	
	
	private void dataLoadedCallback(int type)
	{
		Debug.Log("== dataLoadedCallback type "+type+" vlaue "+m_isLeaderBoardDataisUpdated[type] );
		// Marks the type done and no longer downloading, so later LoadLeaderboardData calls for it
		// do nothing.
		m_isLeaderBoardDataisUpdated[type] = true;
		m_isDatadownloadingStarted[type] = false;
		// The "no friends" notice is shown only when the table has no children at all.
		if(table.transform.childCount > 0){
			no_friends.SetActive(false);
		}else{
			no_friends.SetActive(true);
		}
	}
	/// <summary>
	/// The leaderboard type handed from LoadLeaderboardData to the delayed loadScore.
	/// </summary>
	eRalletecLeaderboardItemType tempType;
	/*
	 * Leaderboard fetch code end
	 */
	
	
	/*
	 * Facebook post
	 */
	public void onShareClick(){
		// Offline, this shows an information popup with only a close button. Online, it asks for
		// confirmation with yes and no buttons.
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			ShowPopup("Facebook_no_internet",false);
			return;
		}
		ShowPopup("PopUp_Title_FacebookPost", true);
	}
	private void ShowFBPopup(string localization,bool activeButtons)
	{
		Debug.Log("localization "+localization);
		FB_popup.SetActive(true);
		// An empty key leaves the current popup text unchanged.
		if(localization != string.Empty)
		{
			fb_popup_text.text = Localization.Localize(localization);
			Debug.Log(" popup_text.text "+popup_text.text);
		}
		
		// Here the flag controls only the close button, unlike ShowPopup, which switches between
		// yes/no and close.
		if(activeButtons)
		{
			FB_closeButton.SetActive(true);
		}else
		{
			FB_closeButton.SetActive(false);
		}
	}
	
	private void ShowPopup(string localization,bool activeButtons)
	{
		
		// The gem reward object is hidden every time this dialog opens.
		facebookGemRewardGO.SetActive(false);
		popup_dialog.SetActive(true);
		if(localization != string.Empty)
		{
			popup_text.text = Localization.Localize(localization);
		}
		
		// The yes/no pair and the close button are never shown together.
		if(activeButtons)
		{
			yesButton.SetActive(true);
			noButton.SetActive(true);
			closeButton.SetActive(false);
		}else
		{
			yesButton.SetActive(false);
			noButton.SetActive(false);
			closeButton.SetActive(true);
		}
	}
	
	/*
	 * Facebook post end
	 */
	
}

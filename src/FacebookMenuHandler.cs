/*
 * Drives the Facebook leaderboard screen: a click checks whether the user is logged in with
 * re-authorization and either loads the max-score leaderboard into an NGUI table or shows a login
 * popup. FetchFacebookData fills the table with friend rows and reports back through
 * dataLoadedCallback with the type index. Two bool arrays indexed by leaderboard type record which
 * types finished loading and which are mid-download; once a type's loaded flag is set, later
 * requests for it do nothing. Login results arrive through static Facebook_Handler events
 * subscribed in OnEnable.
 */
using UnityEngine;


public class FacebookMenuHandler : MonoSingleton<FacebookMenuHandler> {
	public GameObject popup_dialog;
	public UILabel popup_text;
	public GameObject yesButton;
	public GameObject noButton;
	public GameObject closeButton;
	public GameObject table;
	public GameObject friend_prefab;
	public GameObject no_friends;
	public UILabel leaderboardName;
	public GameObject loading;

	
	/// <summary>
	/// Set when the login starts from this menu's login button, so that fbLoginWithReAuth goes on
	/// to submit the score and open the leaderboard. A failed login, a network error and a login
	/// without re-authorization clear it.
	/// </summary>
	bool showLeaderBoardAfterLoggedin = false;
	bool isMaxHighScoreLeaderboardisUpdated = false;

	//leaderboard type
	int m_CurrentlyDisplayLeaderboardIndex;

	/// <summary>
	/// Indexed by eRalletecLeaderboardItemType cast to int, so the array length must cover every
	/// type value that LoadLeaderboardData is called with.
	/// </summary>
	bool[] m_isLeaderBoardDataisUpdated;

	/// <summary>
	/// True while a fetch for that type index is in flight. LoadLeaderboardData starts no second
	/// fetch until dataLoadedCallback clears it.
	/// </summary>
	bool[] m_isDatadownloadingStarted;

	//Gift coins added
	public GameObject GiftCoinsObj;
	int dataLoadedType;

	void Start(){		
		yesButton.SetActive(false);
		noButton.SetActive(false);
		closeButton.SetActive(false);

		//default false
		showLeaderBoardAfterLoggedin = false;
		isMaxHighScoreLeaderboardisUpdated = false;
		m_CurrentlyDisplayLeaderboardIndex = 0;
		//title of leaderboard
		leaderboardName.text = FetchFacebookData.Instance.m_LeaderboardArrayList[m_CurrentlyDisplayLeaderboardIndex].ToString();



		// Both flag arrays start all false, so the first request for any type starts a fetch.
		m_isLeaderBoardDataisUpdated = new bool[1];	
		for(int i =0 ;i < m_isLeaderBoardDataisUpdated.Length; i++) {
			m_isLeaderBoardDataisUpdated[i] = false;
		}

		m_isDatadownloadingStarted = new bool[1];
		for(int i =0 ;i < m_isDatadownloadingStarted.Length; i++) {
			m_isDatadownloadingStarted[i] = false;
		}

		// Checked once at Start. The marker shows only while loginReward is 0, meaning
		// fbLoginWithReAuth has not yet paid its one-time reward.
		if (PlayerPrefs.GetInt ("loginReward", 0) == 0) {
			GiftCoinsObj.SetActive(true);
		}
		else {
			GiftCoinsObj.SetActive(false);
		}
	}

	
	public void OnIconClick() 
	{

		m_CurrentlyDisplayLeaderboardIndex = (int)eRalletecLeaderboardItemType.MaxScore;
		// Logged-in users get the max-score leaderboard at once. Otherwise the yes/no popup
		// appears, and fbLoginWithReAuth loads the leaderboard if the login starts through
		// LoggIntoFacebookAccount.
		if( Facebook_Handler.isUserLoggedInWithReAuthorization() ) {

			Debug.Log ("==user is logged in" + isMaxHighScoreLeaderboardisUpdated);
			LoadLeaderboardData(eRalletecLeaderboardItemType.MaxScore);

		} 
		else {

			Debug.Log ("user is not logged in");
			//show popup to login and relaod all the leaderboard data
			ShowPopup("Facebook_connect", true);
		}

	}

	/// <summary>
	/// Fetches only when the type has not finished loading and no fetch for it is running;
	/// otherwise it leaves the table untouched. Example: a second click while the max-score fetch
	/// is in flight finds the started flag true and does nothing.
	/// </summary>
	void LoadLeaderboardData(eRalletecLeaderboardItemType type)
	{
		Debug.Log("== LoadLeaderboardData type "+ type + " vlaue " + m_isLeaderBoardDataisUpdated[(int)type]);
		if(m_isLeaderBoardDataisUpdated[(int)type] == false) {

			Debug.Log("== LoadLeaderboardData m_isDatadownloadingStarted" + m_isDatadownloadingStarted[(int)type]);
			if(m_isDatadownloadingStarted[(int)type] == false) {
				// Clears the started flag of every type before marking this one, so at most one
				// type counts as downloading.
				ResetDownloadStartedFlags( (int)type );
				m_isDatadownloadingStarted[(int)type] = true;

				FetchFacebookData.Instance.RestFetchedScore();

				Debug.Log("== LoadLeaderboardData  table.transform.childCount " + table.transform.childCount);
				for (int i = 0; i < table.transform.childCount; i++) 
				{
					NGUITools.DestroyImmediate(table.transform.GetChild(i).gameObject);
				}
				// Repositions after removing rows and again after adding the loading child, so the
				// placeholder is laid out while the fetch runs.
				table.GetComponent<UITable>().Reposition();
				NGUITools.AddChild(table, loading);
				table.GetComponent<UITable>().Reposition();
				// dataLoadedCallback receives the type as an int and indexes both flag arrays with
				// it.
				FetchFacebookData.Instance.LoadHighScore(type, table, friend_prefab, dataLoadedCallback);
			}


		}
	}

	void ResetDownloadStartedFlags( int type ) {
		for(int i = 0; i <m_isDatadownloadingStarted.Length; i++) {
			m_isDatadownloadingStarted[i] = false;
		}
	}

	// called when the respecitve fetch data function is called.
	void dataLoadedCallback(int type) {
		Debug.Log("== dataLoadedCallback type "+ type + " vlaue " + m_isLeaderBoardDataisUpdated[type]);
		// Marking the type loaded makes later LoadLeaderboardData calls for it return early.
		// Clearing the started flag and hiding the popup end the loading state.
		m_isLeaderBoardDataisUpdated[type] = true;
		m_isDatadownloadingStarted[type] = false;
		popup_dialog.SetActive(false);

		// An empty table after loading means no friend rows were made, so the no-friends notice
		// shows instead.
		if(table.transform.childCount > 0) {
			no_friends.SetActive(false);
		}
		else {
			no_friends.SetActive(true);
		}
	}


	
	public void LoggIntoFacebookAccount() {
		Facebook_Handler.Instance.FB_Login();
		showLeaderBoardAfterLoggedin = true;
	}
	
	
	
	
	void Update()
	{
	}
	
	void fbNetworkNotAvailable () {
		showLeaderBoardAfterLoggedin = false;
		ShowPopup("Facebook_no_internet", false);
	}

	void fbLoginFailed (string error) {
		showLeaderBoardAfterLoggedin = false;
		ShowPopup("Facebook_Login_Failed", false);
	}
	void fbLogout() {
		Debug.Log ("==fbLogout ===");
	}
	
	/// <summary>
	/// Pays the one-time reward and requests the profile on every re-authorized login. It submits
	/// the score and loads the leaderboard only when showLeaderBoardAfterLoggedin is set.
	/// </summary>
	void fbLoginWithReAuth() {



		// The loginReward key makes the 50-credit grant happen once. The new total is also stored
		// under Credits.
		if (PlayerPrefs.GetInt ("loginReward", 0) == 0) {
			SaveGameManager.Instance.PlayerSlot.CreditsAmount += 50f;
			PlayerPrefs.SetFloat ("Credits", SaveGameManager.Instance.PlayerSlot.CreditsAmount);
			PlayerPrefs.SetInt ("loginReward", 1);
		}

		//need to send score
		Debug.Log ("==fbLoginWithReAuth");
		FetchFacebookData.Instance.GetFBProfile();

		if (showLeaderBoardAfterLoggedin == true) { 
			int iScore = PlayerPrefs.GetInt("Score", 0); // get score

			int postScore = SaveGameManager.Instance.PlayerSlot.PostedScore;
			Debug.Log("= menu manager postScore "+postScore +" m_iScore : "+iScore);
			// Submits when the local score is at least the posted one. Example: Score 1200 with
			// PostedScore 900 submits 1200 and records it; an equal score is resubmitted; 800
			// submits nothing.
			if(iScore >= postScore) {
				FetchFacebookData.Instance.SubmitScore(eRalletecLeaderboardItemType.MaxScore, iScore);
				SaveGameManager.Instance.PlayerSlot.PostedScore = iScore;
				Debug.Log("=score posted on the server from the face book menu manager");
			} 
			
			
			m_CurrentlyDisplayLeaderboardIndex = (int)eRalletecLeaderboardItemType.MaxScore;
			popup_dialog.SetActive(false);
			Debug.Log ("== showLeaderBoardAfterLoggedin : " + showLeaderBoardAfterLoggedin);
			Debug.Log ("==user is logged in with fbLoginWithReAuth" + isMaxHighScoreLeaderboardisUpdated);
			LoadLeaderboardData(eRalletecLeaderboardItemType.MaxScore);
		}
	}
	
	void fbLoginWithoutReAuth() {
		showLeaderBoardAfterLoggedin = false;
		Debug.Log ("==fbLoginWithoutReAuth ===");
	}
	
	/// <summary>
	/// The events are static, so OnDisable must remove the same handlers or a disabled or destroyed
	/// menu would keep receiving login results.
	/// </summary>
	private void OnEnable () {
		Debug.Log ("FB ingame menu controller OnEnable");
		
		Facebook_Handler.fbUserLoginFailed += fbLoginFailed;
		Facebook_Handler.fbUserLogout += fbLogout;
		Facebook_Handler.fbUserLoginWithReAuth += fbLoginWithReAuth;
		Facebook_Handler.fbUserLoginWithoutReAuth += fbLoginWithoutReAuth;
		Facebook_Handler.fbNetworkError += fbNetworkNotAvailable;
	}
	
	private void OnDisable () {
		Debug.Log ("FB ingame menu controller OnDisable");
		
		Facebook_Handler.fbUserLoginFailed -= fbLoginFailed;
		Facebook_Handler.fbUserLogout -= fbLogout;
		Facebook_Handler.fbUserLoginWithReAuth -= fbLoginWithReAuth;
		Facebook_Handler.fbUserLoginWithoutReAuth -= fbLoginWithoutReAuth;
		Facebook_Handler.fbNetworkError -= fbNetworkNotAvailable;
	}
	
	/// <summary>
	/// An empty key keeps the previous text. With activeButtons true, yes and no show; with false,
	/// only close shows.
	/// </summary>
	public void ShowPopup(string localization, bool activeButtons) 
	{
		popup_dialog.SetActive(true);
		if (localization != string.Empty)
			popup_text.text = Localization.Localize(localization);
		if(activeButtons)
		{
			yesButton.SetActive(true);
			noButton.SetActive(true);
			closeButton.SetActive(false);
		}
		else
		{
			yesButton.SetActive(false);
			noButton.SetActive(false);
			closeButton.SetActive(true);
		}
	}

	/// <summary>
	/// Hides all three buttons. dataLoadedCallback or fbLoginWithReAuth hides the dialog again.
	/// </summary>
	public void ShowPopupWithoutBtn(string localization) {
		popup_dialog.SetActive(true);
		if (localization != string.Empty)
			popup_text.text = Localization.Localize(localization);
		yesButton.SetActive(false);
		noButton.SetActive(false);
		closeButton.SetActive(false);
	}


	// Leaderboard Slider Left Button
	public void LeaderboardLeftBtnPress()
	{
		// Moves the index down, stopping at 0.
		if(m_CurrentlyDisplayLeaderboardIndex > 0)
		{
			m_CurrentlyDisplayLeaderboardIndex--;
		}
	}

	// Leaderboard Slider right button
	public void LeaderboardRightBtnPress()
	{
		Debug.Log( "eRalletecLeaderboardItemType.leaderboardCount : " + 1);
		// Moves the index up, stopping at the max-score type's value.
		if(m_CurrentlyDisplayLeaderboardIndex < (int )eRalletecLeaderboardItemType.MaxScore)
		{
			m_CurrentlyDisplayLeaderboardIndex++;
		}
	}
}

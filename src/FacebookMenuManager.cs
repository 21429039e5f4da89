/*
 * Runs the Android Facebook login flow and gathers friend scores once the session has publish
 * permission. OnEnable subscribes to FacebookManager's session and re-authorization events. An
 * opened session checks its permissions and either continues directly or asks for publish_actions;
 * success on either path requests the friend list and the user's name. Friend-list results clear
 * the table and score map, then send one score request per friend, whose callbacks fill
 * dFriendScores. Failures and missing connectivity are reported through the popup, whose buttons
 * ShowPopup toggles.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class FacebookMenuManager : MonoSingleton<FacebookMenuManager> {
	
	// ingame view
	public GameObject name_popup;
	public UILabel widget_name;
	

	public GameObject table;
	public GameObject friend_prefab;

	public GameObject mainMenuBase;
	public GameObject FacebookFriendMenu;
	
	public GameObject no_friends;
	
	public GameObject popup_dialog;
	public UILabel popup_text;
	public GameObject yesButton;
	public GameObject noButton;
	public GameObject closeButton;
	
	private bool requestActive;
	/// <summary>
	/// Guards ListFriends: a friend-list result is processed only while this is false, and
	/// processing sets it true before the score requests go out.
	/// </summary>
	private bool processingFriendList;
	private bool friendListLoadingFinished;
	private bool nameUpdated;
	/// <summary>
	/// totalFriends is the size of the last friend list. currentFriendsProcessed counts the score
	/// callbacks received for it, including those with no result.
	/// </summary>
	private int totalFriends;
	private int currentFriendsProcessed;

	/// <summary>
	/// Maps friend name to score and is filled asynchronously by the score callbacks in
	/// ListFriends. Keys must be unique, since Dictionary.Add throws on a repeated name.
	/// </summary>
	Dictionary<string, int> dFriendScores = new Dictionary<string, int>();
	
	void Start () {
			
		totalFriends = 0;
		currentFriendsProcessed = 0;
		requestActive = false;
		friendListLoadingFinished = false;
		processingFriendList = false;
		nameUpdated = false;
		// Initializes the Android plugin before any session event is handled.
		FacebookAndroid.init();
		
		yesButton.SetActive (false);
		noButton.SetActive (false);
		closeButton.SetActive (false);

		// Restores the device's own sleep timeout setting.
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
	}

	void FixedUpdate () {

	}
	
	void OnEnable() 
	{
		FacebookManager.sessionOpenedEvent += sessionOpenedEvent;
		FacebookManager.loginFailedEvent += loginFailedEvent;
		FacebookManager.reauthorizationSucceededEvent += reauthorizationSucceededEvent;
		FacebookManager.reauthorizationFailedEvent += reauthorizationFailedEvent;
	}
	
	void OnDisable()
	{
		FacebookManager.sessionOpenedEvent -= sessionOpenedEvent;
		FacebookManager.loginFailedEvent -= loginFailedEvent;
		FacebookManager.reauthorizationSucceededEvent -= reauthorizationSucceededEvent;
		FacebookManager.reauthorizationFailedEvent -= reauthorizationFailedEvent;
	}
	
	public void OnIconClick()
	{	
		// Only reports missing connectivity; the method returns either way without starting a
		// login.
		if (Application.internetReachability == NetworkReachability.NotReachable)
			ShowPopup ("Facebook_no_internet", false);
		
		return;
	}
	
	
	///////////////////////////////////////////////////////////////////////////////////////////////////
	// Facebook Callbacks
	///////////////////////////////////////////////////////////////////////////////////////////////////
	void sessionOpenedEvent()
	{
		ShowPopup ("Facebook_login", false);
		Debug.Log ("FB SESSION OPENED EVENT");
		// Audience used only if publish permission has to be requested.
		FacebookSessionDefaultAudience audience = FacebookSessionDefaultAudience.Everyone;
		
		List<object> permissions = FacebookAndroid.getSessionPermissions();
		bool hasPublish = false;
		Debug.Log ("PERMISSIONS");
		// Having publish_actions already skips the re-authorization round trip. Otherwise the
		// plugin's success event, subscribed in OnEnable, leads to the same handler.
		foreach (object s in permissions) {
			Debug.Log(s);
			if(s.Equals("publish_actions"))
				hasPublish = true;
		}
		
		if(hasPublish)
			reauthorizationSucceededEvent();
		else
			FacebookAndroid.reauthorizeWithPublishPermissions(new string[] { "publish_actions"}, audience);
	}
	
	/**
	 * Called when a reauthorization call has succeeded.
	 */
	void reauthorizationSucceededEvent()
	{
		// Sends two independent asynchronous requests. Their callbacks, ListFriends and
		// UpdateName, may complete in either order.
		Debug.Log(" FB reauthorizationSucceededEvent");
		//get the friend list
		Facebook.instance.getFriends(ListFriends);
		
		//change the menu, get the name
		Debug.Log("FB set menus");
		Facebook.instance.graphRequest("me", UpdateName);
	}

	void reauthorizationFailedEvent(string error)
	{
		Debug.Log("reauthorizationFailedEvent: " + error);
		ShowPopup ("Facebook_ReAuth_Failed", false);
	}
	
	
	void loginFailedEvent(string error)
	{
		Debug.Log("Facebook login failed: " + error);
		ShowPopup ("Facebook_Login_Failed", false);
	}

	///////////////////////////////////////////////////////////////////////////////////////////////////
	// FB Callback function handlers
	///////////////////////////////////////////////////////////////////////////////////////////////////
	//update the name
	void UpdateName(string error, object result)
	{
		// Expects the result to be a dictionary with a name entry. On success the name popup shows
		// that name.
		requestActive = false;
		if (error != null) 
		{
			Debug.LogError("FB ERROR:" + error);
		} 
		else 
		{
			IDictionary dict = result as IDictionary;
			Debug.Log("FACEBOOK NAME " + dict["name"].ToString());
			
			name_popup.SetActive(true);
			widget_name.text = dict["name"].ToString(); 
			nameUpdated = true;
		}
	}
	
	//This gets the scores for all the users friends, who hasve played the game
	//Currently however it will show them too even if they havent played
	void ListFriends(string error, object result)
	{		
		// An error is shown through the popup and logged. A null result with no error only marks
		// loading finished.
		if(error != null)
		{
			ShowPopup (error, false);
			Debug.LogError(error);
		}
		else if (result == null)
		{
			friendListLoadingFinished = true;
			return;
		}
		else if (!processingFriendList)
		{			
			// Object.Destroy takes effect at the end of the frame, so the old rows still exist
			// until then.
			foreach (Transform child in table.transform) 
			{
				UnityEngine.Object.Destroy(child.gameObject);
			}
			dFriendScores.Clear();
			
			processingFriendList = true;
			currentFriendsProcessed = 0;
	
			Debug.Log("FRIEND POSTED SUCCESFULLY");
			Hashtable hashResult = result as Hashtable;

			//this contains 2 fields, "data" and "id"
			ArrayList list = hashResult["data"] as ArrayList;
			// Example: a list of 3 friends sets totalFriends to 3 and sends 3 score requests. Each
			// callback raises currentFriendsProcessed whether or not it returns data.
			totalFriends = list.Count;
			foreach (object o in list)
			{
				Hashtable friend = o as Hashtable;
				Debug.Log("FRIEND : " + friend["name"].ToString());
				
				// Each callback keys scores by the friend's name. Scores are parsed with
				// Int32.Parse, which throws on non-numeric text, and are added only when the
				// request reported no error.
				Facebook.instance.getScores(friend["id"].ToString(), (string scoreError, object obj) => {
					currentFriendsProcessed++;
					Hashtable hashFriendResult = obj as Hashtable;
					if (hashFriendResult == null)
						return;
					
					//this contains 2 fields, "data" and "id"
					ArrayList friendScoreList = hashFriendResult["data"] as ArrayList;
					foreach (object u in friendScoreList)
					{
						Hashtable friendScore = u as Hashtable;

						//for right now all we want is the score
						if(scoreError == null)
						{
							Debug.Log("FRIEND WITH SCORE: " + friend["name"].ToString());
							dFriendScores.Add(friend["name"].ToString(), Int32.Parse(friendScore["score"].ToString()));
						}

						
						
					}
					
					

				});
			}
			
		}					
	}
	
	/// <summary>
	/// The dialog and request handlers below log their result. The failure ones also open a
	/// close-only popup with a localization key.
	/// </summary>
	void dialogCompletedEvent(string url)
	{
		Debug.Log("dialogCompletedEvent: " + url);
	}
	
	void dialogFailedEvent(string error)
	{
		Debug.Log("dialogFailedEvent: " + error);
		ShowPopup ("Facebook_Dialog_Error", false);
	}
	
	
	void facebokDialogCompleted()
	{
		Debug.Log("facebokDialogCompleted");
	}

	void dialogDidNotCompleteEvent()
	{
		Debug.Log("facebookDialogDidntComplete");
		ShowPopup ("Facebook_Dialog_NotComplete", false);
	}
	
	void graphRequestCompletedEvent (object obj)
	{
		Debug.Log("graphRequestCompletedEvent");
		// Prime31's logObject writes the whole result object to the log.
		Prime31.Utils.logObject(obj);
		
	}

	void facebookCustomRequestFailed(string error)
	{
		Debug.Log("facebookCustomRequestFailed failed: " + error);
		ShowPopup ("Facebook_Request_Failed", false);
	}
	
	void restRequestCompletedEvent(object obj)
	{
		Debug.Log ("restRequestCompletedEvent");
		Prime31.Utils.logObject(obj);
	}

	void restRequestFailedEvent(string error)
	{
		Debug.Log ("restRequestFailedEvent failed: " + error);
	}
	
	
	
	void facebookComposerCompletedEvent(bool didSucceed)
	{
		Debug.Log ("facebookComposerCompletedEvent did succeed: " + didSucceed);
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
}

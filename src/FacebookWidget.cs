using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Name badge. It is hidden when no valid session exists and is shown only after the "me" request
/// returns a name.
/// </summary>
public class FacebookWidget : MonoSingleton<FacebookWidget>
{
	public UILabel name_field;
	public GameObject m_widget;
	
	private void Start()
	{
		UpdateWidget();
	}
	
	public void UpdateWidget()
	{
		if(FacebookAndroid.isSessionValid())
		{
			Debug.Log("UPDATE WIDGET");
			Facebook.instance.graphRequest("me", UpdateName);
		}else
		{
			m_widget.SetActive(false);
		}
	}
	
	/// <summary>
	/// On error the badge keeps its current state, hidden or showing the old name.
	/// </summary>
	private void UpdateName(string error, object result)
	{
		if(error != null)
		{
			Debug.LogError("FB ERROR:" + error);
		}else
		{
			// The result is expected to be a dictionary with a "name" entry.
			IDictionary data = result as IDictionary;
			Debug.Log("FACEBOOK NAME " + data["name"].ToString());
			name_field.text = data["name"].ToString();
			m_widget.SetActive(true);
		}
	}
}

/// <summary>
/// Plain class behind a lazily created singleton. Login state is mirrored in PlayerPrefs.
/// FB_USER_LOGGEDIN and FB_USER_AUTHORISED count by presence (HasKey), not by value.
/// </summary>
public class Facebook_Handler {
	
	static Facebook_Handler instance;
	static bool bIsUserLoggedIn = false;
	static bool bIsUserAuthorized = false;
	
	static string FB_LOGIN_ID;
	
	static bool bCallBackAdded = false;
	
	/// <summary>
	/// Failed event to call on failing login to facebook.
	/// </summary>
	public static event Action<string> fbUserLoginFailed;
	/// <summary>
	/// Logout event to call on facebook logout.
	/// </summary>
	public static event Action fbUserLogout;
	/// <summary>
	/// ReAuth event to call on facebook login with ReAuth (user need to be logged in and authorized).
	/// </summary>
	public static event Action fbUserLoginWithReAuth;
	/// <summary>
	/// LoginWithoutReAuth event to call on facebook login without ReAuth (user need to login and reauthorize).
	/// </summary>
	public static event Action fbUserLoginWithoutReAuth;
	/// <summary>
	/// NetworkError event to call on facebook on network error.
	/// </summary>
	public static event Action fbNetworkError;
	
	public Facebook_Handler()
	{
		if (Debug.isDebugBuild)
		{
			MonoBehaviour.print("FB public FacebookLogin() ");
		}
		bIsUserLoggedIn = PlayerPrefs.HasKey("FB_USER_LOGGEDIN");
		bIsUserAuthorized = PlayerPrefs.HasKey("FB_USER_AUTHORISED");
		FB_LOGIN_ID = PlayerPrefs.GetString ("FB_LOGIN_ID", null);
	}
	
	/// <summary>
	/// The static constructor loads the flags, so the static queries work before any instance
	/// exists.
	/// </summary>
	static Facebook_Handler()
	{
		if (Debug.isDebugBuild)
		{
			MonoBehaviour.print("FB static FacebookLogin() ");
		}
		bIsUserLoggedIn = PlayerPrefs.HasKey("FB_USER_LOGGEDIN");
		bIsUserAuthorized = PlayerPrefs.HasKey("FB_USER_AUTHORISED");
		FB_LOGIN_ID = PlayerPrefs.GetString ("FB_LOGIN_ID", null);
	}
	
	public static Facebook_Handler Init()
	{
		return Instance;
	}
	
	public static Facebook_Handler GetInstance()
	{
		return Instance;
	}
	
	/// <summary>
	/// Gets the instance of Facebook_Handler
	/// </summary>
	/// <value>
	/// The facebook handler instance
	/// </value>
	public static Facebook_Handler Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new Facebook_Handler();
			}
			
			return instance;
			
		}
	}
	
	/// <summary>
	/// Runs only while no instance exists. The first run on a device, when PB_ASYM_USER is missing,
	/// logs out any existing session and sets the key, so this logout happens once.
	/// </summary>
	public static void FB_Init(){
		if(instance == null){
			Init();
			FacebookAndroid.init();
			if(!PlayerPrefs.HasKey("PB_ASYM_USER")){
				FacebookAndroid.logout();
				PlayerPrefs.SetInt("PB_ASYM_USER",1);		
			}
		}
	}
	
	/// <summary>
	/// Gets a value indicating if the user is logged in to facebook.
	/// </summary>
	/// <value>
	/// 	True if user is logged in; otherwise, False.
	/// </value>
	public static bool isUserLoggedIn()
	{
		return (FacebookAndroid.isSessionValid() && bIsUserLoggedIn);
	}
	
	/// <summary>
	/// Gets a value indicating if the user is authorized.
	/// </summary>
	/// <value>
	/// True if user is authorized; otherwise, False.
	/// </value>
	public static bool isUserReAuthorized()
	{
		return (FacebookAndroid.isSessionValid() && bIsUserAuthorized);
	}
	
	/// <summary>
	/// Gets a value indicating if the user is logged in and authorized.
	/// </summary>
	/// <value>
	/// True if user is logged in and authorized; otherwise, False.
	/// </value>
	public static bool isUserLoggedInWithReAuthorization()
	{
		// Needs a valid session plus both stored flags. A session alone is not enough.
		return (FacebookAndroid.isSessionValid() && bIsUserLoggedIn && bIsUserAuthorized);
	}
	
	public static string GetFB_ID(){
		return FB_LOGIN_ID;
	}
	
	public bool IsNetworkAvailable(){
		return (Application.internetReachability != NetworkReachability.NotReachable);
	}
	
	/// <summary>
	/// Login user to facebook.
	/// </summary>
	public void FB_Login()
	{
		if(IsNetworkAvailable()){
			AddCallbacks();
			// The flags are reread from PlayerPrefs so each login attempt starts from the stored
			// state.
			bIsUserLoggedIn = PlayerPrefs.HasKey("FB_USER_LOGGEDIN");
			bIsUserAuthorized = PlayerPrefs.HasKey("FB_USER_AUTHORISED");
			FB_LOGIN_ID = PlayerPrefs.GetString ("FB_LOGIN_ID", null);
			// A valid session with a stored login skips the dialog and goes straight to the
			// permission check. Otherwise all stored state is cleared before a read-permission
			// login starts.
			if(FacebookAndroid.isSessionValid() && bIsUserLoggedIn)
			{
				if (Debug.isDebugBuild)
				{
					MonoBehaviour.print("FB User already logged in");
				}
				fbLoggedIn();
			}else
			{
				bIsUserLoggedIn = false;
				bIsUserAuthorized = false;
				PlayerPrefs.DeleteKey("FB_USER_LOGGEDIN");
				PlayerPrefs.DeleteKey("FB_USER_AUTHORISED");
				PlayerPrefs.DeleteKey("FB_LOGIN_ID");
				FB_LOGIN_ID = null;
				if (Debug.isDebugBuild)
				{
					MonoBehaviour.print("FB User need to login");
				}
				
				string[] perms = new string[] {"user_games_activity", "email"};
		        FacebookAndroid.loginWithReadPermissions(perms);
			}
		}else{
			if (Debug.isDebugBuild)
			{
				MonoBehaviour.print("FB Network not available");
			}
			
			// Both events fire. A listener on both, like the tally screen, shows the no-internet
			// text first and then overwrites it with the login-failed text.
			if (fbNetworkError != null)
			{
				fbNetworkError();
			}
		
			if (fbUserLoginFailed != null)
			{
				fbUserLoginFailed("Network not available");
			}
		}
	}
	
	private void AddCallbacks()
	{
		// Removing before adding keeps each plugin handler subscribed at most once, even across
		// repeated logins.
		RemoveCallbacks();
		if(bCallBackAdded == false){
			bCallBackAdded = true;
			if (Debug.isDebugBuild)
			{
				MonoBehaviour.print("FB AddCallbacks");
			}
			
			FacebookManager.sessionOpenedEvent += fbLoggedIn;
			FacebookManager.loginFailedEvent += fbLoginFailed;
			FacebookManager.reauthorizationSucceededEvent += fbReAuthSucceeded;
			FacebookManager.reauthorizationFailedEvent += fbReAuthFailed;
		}
	}
	
	private void RemoveCallbacks()
	{
		if(bCallBackAdded){
			bCallBackAdded = false;
			if (Debug.isDebugBuild)
			{
				MonoBehaviour.print("FB RemoveCallbacks");
			}
			FacebookManager.sessionOpenedEvent -= fbLoggedIn;
			FacebookManager.loginFailedEvent -= fbLoginFailed;
			FacebookManager.reauthorizationSucceededEvent -= fbReAuthSucceeded;
			FacebookManager.reauthorizationFailedEvent -= fbReAuthFailed;
		}
	}
	
	/// <summary>
	/// On Facebook login success call this function
	/// </summary>
	public void fbLoggedIn(){
		MonoBehaviour.print("FB fbLoggedIn");
		
		List<object> permissionList = FacebookAndroid.getSessionPermissions();
		
		if(permissionList != null){
			foreach(string s in permissionList){
				if(Debug.isDebugBuild){
					MonoBehaviour.print(s);
				}
				// Either publish permission counts as authorized.
				if(s == "publish_stream" || s == "publish_actions" )
				{
					if(Debug.isDebugBuild){
						MonoBehaviour.print("FB User already authorised");
					}
					bIsUserAuthorized = true;
					PlayerPrefs.SetInt("FB_USER_AUTHORISED",1);
					break;
				}
			}
		}
		
		Facebook.instance.graphRequest("me", fbUserDetail);
	}
	
	
		
	
	//Called on facebook successfull login and need to check for re-auth
	private void fbUserDetail(string error, object result)
	{
		if (Debug.isDebugBuild)
		{
			MonoBehaviour.print("FB fbUserDetail");
		}
		
		if (error != null || result == null)
		{
			if (Debug.isDebugBuild)
			{
				MonoBehaviour.print("FB fbUserDetail error");
			}
			fbLoginFailed(error);
		}else{
			if (Debug.isDebugBuild)
			{
				MonoBehaviour.print("FB fbUserDetail success");
			}
			// This is a direct cast, so a result of any other type throws instead of failing the
			// login.
			Dictionary<string, object> data = (Dictionary<string, object>)result;
			string id = data["id"].ToString();
			
			PlayerPrefs.SetString("FB_LOGIN_ID",id);
			FB_LOGIN_ID = id;
			
			bIsUserLoggedIn = true;
			PlayerPrefs.SetInt("FB_USER_LOGGEDIN",1);
			
			
			if (Debug.isDebugBuild)
			{
				MonoBehaviour.print("FB User FB_LOGIN_ID " + FB_LOGIN_ID);
			}
				
			// When already authorized, the publish-permission prompt is skipped and verification
			// runs at once.
			if(bIsUserAuthorized){
				fbReAuthSucceeded();
			}
			else{
				if (Debug.isDebugBuild)
				{
					MonoBehaviour.print("FB User need to re authorize");
				}
				bIsUserAuthorized = false;
				PlayerPrefs.DeleteKey("FB_USER_AUTHORISED");
				string[] perms = new string[] {"publish_stream", "publish_actions"};
		        FacebookAndroid.reauthorizeWithPublishPermissions(perms, FacebookSessionDefaultAudience.Everyone);
			}
		}
	}
	
	/// <summary>
	/// On Facebook login failure call this function
	/// </summary>
	/// <param name="error">
	/// <see cref="System.String"/>
	/// </param>
	public void fbLoginFailed(string error)
	{
		// Callbacks are removed before listeners hear of the failure, and the session is closed
		// last. The stored flags are left as they are.
		RemoveCallbacks();
		if (Debug.isDebugBuild)
		{
			MonoBehaviour.print("FB User Login Failed");
		}
		
		if (fbUserLoginFailed != null)
		{
			fbUserLoginFailed(error);
		}
		
		FacebookAndroid.logout();
	}
	
	/// <summary>
	/// On Facebook reAuthorize success call this function
	/// </summary>
	public void fbReAuthSucceeded(){
		if (Debug.isDebugBuild)
		{
			MonoBehaviour.print("FB User fbReAuthSucceeded");
		}
		RemoveCallbacks();
		
		
		List<object> permissionList = FacebookAndroid.getSessionPermissions();
		if(permissionList != null){
			bIsUserAuthorized = false;
			foreach(string s in permissionList){
					if(Debug.isDebugBuild)
						MonoBehaviour.print(s);
					
					if(s == "publish_stream" || s == "publish_actions" )
					{
						bIsUserAuthorized = true;
						PlayerPrefs.SetInt("FB_USER_AUTHORISED",1);
						break;
					}
			}
				
			if(bIsUserAuthorized){
					Facebook.instance.graphRequest("me", verifyUserDetail);
			}else{
				fbReAuthFailed("FB permissions rejected");
			}
		}else{
			bIsUserAuthorized = true;
			PlayerPrefs.SetInt("FB_USER_AUTHORISED",1);
			Facebook.instance.graphRequest("me", verifyUserDetail);
		}
	}
	
	//Called on facebook successfull login and authorize
	private void verifyUserDetail(string error, object result)
	{
		if (Debug.isDebugBuild)
		{
			MonoBehaviour.print("FB verifyUserDetail");
		}
		
		if (error != null || result == null)
		{
			MonoBehaviour.print("FB verifyUserDetail error");
			bIsUserAuthorized = false;
			PlayerPrefs.DeleteKey("FB_USER_AUTHORISED");
			if (fbUserLoginWithoutReAuth != null)
			{
				fbUserLoginWithoutReAuth();
			}
		}else{
			if (Debug.isDebugBuild)
			{
				MonoBehaviour.print("FB verifyUserDetail success");
			}
			Dictionary<string, object> data = (Dictionary<string, object>)result;
			string id = data["id"].ToString();
			
			// A different account than the one stored at login causes a full logout, so the
			// publish grant is accepted only for the stored id.
			if(id != FB_LOGIN_ID)
			{
				if (Debug.isDebugBuild)
				{
					MonoBehaviour.print("FB AUTHORIZATION VERIFICATION FAILED");
				}
				FB_Logout();
			}else{
				if (Debug.isDebugBuild)
				{
					MonoBehaviour.print("FB AUTHORIZATION VERIFIED");
				}
				// Listeners get fbUserLoginWithReAuth only when both the login and the
				// authorization flags are set.
				if(bIsUserLoggedIn && bIsUserAuthorized){
					if (fbUserLoginWithReAuth != null)
					{
						fbUserLoginWithReAuth();
					}
				}
			}
		}	
	}
	
	/// <summary>
	/// On Facebook authorize failure call this function
	/// </summary>
	/// <param name="error">
	/// <see cref="System.String"/>
	/// </param>
	public void fbReAuthFailed(string error)
	{
		if (Debug.isDebugBuild)
		{
			MonoBehaviour.print("FB fbReAuthFailed");
		}
		
		RemoveCallbacks();
		bIsUserAuthorized = false;
		PlayerPrefs.DeleteKey("FB_USER_AUTHORISED");
		
		if (fbUserLoginWithoutReAuth != null)
		{
			fbUserLoginWithoutReAuth();
		}
	}
	
	
	/// <summary>
	/// Logout the user from facebook.
	/// </summary>
	public void FB_Logout()
	{
		if (Debug.isDebugBuild)
		{
			MonoBehaviour.print("FB FB_Logout");
		}
		FacebookAndroid.logout();
		bIsUserLoggedIn = false;
		bIsUserAuthorized = false;
		PlayerPrefs.DeleteKey("FB_USER_LOGGEDIN");
		PlayerPrefs.DeleteKey("FB_USER_AUTHORISED");
		PlayerPrefs.DeleteKey("FB_LOGIN_ID");
		FB_LOGIN_ID = null;
		RemoveCallbacks();
		
		if (fbUserLogout != null)
		{
			fbUserLogout();
		}
	}
}

/// <summary>
/// Score is kept as text while rank is numeric.
/// </summary>
public class FriendInfo
{
	public string id;
	public string first_name;
	public string last_name;
	public string picURL;
	public string email;
	public Texture2D pic;
	public string score;
	public int rank;
	public string newsfeed;
	
	public bool isGiftSent = false;
}

public class Score
{
	public string id;
	public string score;
	public int rank;
}

/*
 * Sets up the ChartBoost Android plugin and logs its callbacks. Awake keeps the object across
 * scene loads, adds the ChartBoostAndroidManager component by name, initializes with the Android
 * id and signature, and calls onStart. It then sets the static m_initialized flag. OnEnable
 * subscribes a logging handler to each of nine manager events and asks for a "main_menu"
 * interstitial to be cached. OnDisable removes the same nine handlers.
 */
using UnityEngine;

public class CharBoostScripts : MonoBehaviour 
{
    public string m_androidAppId;
    public string m_androidAppSignature;
    public string m_iosAppId;
    public string m_iosAppSignature;
    public string m_amazonAppId;
    public string m_amazonAppSignature;

    /// <summary>
    /// Static, so it is shared by every instance and stays true for the rest of the run once any
    /// instance has awakened.
    /// </summary>
    public static bool m_initialized = false;

    void Awake()
	{
        Debug.Log("Initializing ChartBoost");
		DontDestroyOnLoad(this);
		// The string overload resolves the component type by name at run time.
		gameObject.AddComponent("ChartBoostAndroidManager");
		ChartBoostAndroid.init(m_androidAppId, m_androidAppSignature);
		ChartBoostAndroid.onStart();
        m_initialized = true;

    }

	void OnEnable()
	{
		ChartBoostAndroidManager.didFailToLoadInterstitialEvent += didFailToLoadInterstitialEvent;
		ChartBoostAndroidManager.didCacheInterstitialEvent += didCacheInterstitialEvent;
		ChartBoostAndroidManager.didFailToLoadMoreAppsEvent += didFailToLoadMoreAppsEvent;
		ChartBoostAndroidManager.didFinishMoreAppsEvent += didFinishMoreAppsEvent;
		ChartBoostAndroidManager.didCacheMoreAppsEvent += didCacheMoreAppsEvent;
		ChartBoostAndroidManager.didFinishInterstitialEvent += didFinishInterstitialEvent;
		ChartBoostAndroidManager.didCloseMoreAppsEvent += didCloseMoreAppsEvent;
		ChartBoostAndroidManager.didShowInterstitialEvent += didShowInterstitialEvent;
		ChartBoostAndroidManager.didShowMoreAppsEvent += didShowMoreAppsEvent;

		// Unity calls Awake before OnEnable, so the plugin is initialized before this cache
		// request on the first enable.
		ChartBoostAndroid.cacheInterstitial("main_menu");
    }
	
	void OnDisable()
	{
		// These removals must mirror the subscriptions exactly. The events are static and would
		// otherwise keep calling into a disabled or destroyed component.
		ChartBoostAndroidManager.didFailToLoadInterstitialEvent -= didFailToLoadInterstitialEvent;
		ChartBoostAndroidManager.didCacheInterstitialEvent -= didCacheInterstitialEvent;
		ChartBoostAndroidManager.didFailToLoadMoreAppsEvent -= didFailToLoadMoreAppsEvent;
		ChartBoostAndroidManager.didFinishMoreAppsEvent -= didFinishMoreAppsEvent;
		ChartBoostAndroidManager.didCacheMoreAppsEvent -= didCacheMoreAppsEvent;
		ChartBoostAndroidManager.didFinishInterstitialEvent -= didFinishInterstitialEvent;
		ChartBoostAndroidManager.didCloseMoreAppsEvent -= didCloseMoreAppsEvent;
		ChartBoostAndroidManager.didShowInterstitialEvent -= didShowInterstitialEvent;
		ChartBoostAndroidManager.didShowMoreAppsEvent -= didShowMoreAppsEvent;
	}


	/// <summary>
	/// This handler and the others below only write the event name, plus its string argument where
	/// there is one, to the Unity log.
	/// </summary>
	void didFailToLoadMoreAppsEvent()
	{
		Debug.Log( "didFailToLoadMoreAppsEvent" );
	}


	void didCacheInterstitialEvent( string location )
	{
		Debug.Log( "didCacheInterstitialEvent: " + location );
	}


	void didCacheMoreAppsEvent()
	{
		Debug.Log( "didCacheMoreAppsEvent" );
	}


	void didFinishMoreAppsEvent( string param )
	{
		Debug.Log( "didFinishMoreAppsEvent: " + param );
	}


	void didFailToLoadInterstitialEvent( string location )
	{
		Debug.Log( "didFailToLoadInterstitialEvent: " + location );
	}


	void didFinishInterstitialEvent( string param )
	{
		Debug.Log( "didFinishInterstitialEvent: " + param );
	}


	void didCloseMoreAppsEvent()
	{
		Debug.Log( "didCloseMoreAppsEvent" );
	}


	void didShowInterstitialEvent( string location )
	{
		Debug.Log( "didShowInterstitialEvent: " + location );
	}


	void didShowMoreAppsEvent()
	{
		Debug.Log( "didShowMoreAppsEvent" );
	}

}

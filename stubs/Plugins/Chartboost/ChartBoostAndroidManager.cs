// Stand-in for the Chartboost Android plug-in's event receiver (outside plug-in, not in the repository): the ad events; only the load failure is ever raised.
using System;
using UnityEngine;

public class ChartBoostAndroidManager : MonoBehaviour
{
	public static event Action<string> didFailToLoadInterstitialEvent;
	public static event Action<string> didCacheInterstitialEvent;
	public static event Action<string> didFinishInterstitialEvent;
	public static event Action<string> didShowInterstitialEvent;
	public static event Action didFailToLoadMoreAppsEvent;
	public static event Action didCacheMoreAppsEvent;
	public static event Action<string> didFinishMoreAppsEvent;
	public static event Action didCloseMoreAppsEvent;
	public static event Action didShowMoreAppsEvent;

	internal static void RaiseDidFailToLoadInterstitial(string location)
	{
		if (didFailToLoadInterstitialEvent != null) didFailToLoadInterstitialEvent(location);
	}
}

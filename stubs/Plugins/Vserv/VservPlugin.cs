// Stand-in for the Vserv ad plug-in (outside plug-in, not in the repository): no ad network here, so ad requests are logged and nothing is shown.
using UnityEngine;

public class VservPlugin
{
	public void SetCacheNextAd(bool cacheNextAd)
	{
	}

	public void SetShowAt(string showAt)
	{
	}

	public void DisplayAd(string zoneId, string adType)
	{
		Debug.Log("[ads] Vserv " + adType + " request reached the stand-in: nothing shown");
	}
}

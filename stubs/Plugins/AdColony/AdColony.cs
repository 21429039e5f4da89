// Stand-in for the AdColony plug-in (outside plug-in, not in the repository): no ad network here, so no reward video is ever available and none is shown.
using UnityEngine;

public static class AdColony
{
	public delegate void V4VCResultDelegate(bool success, string currencyName, int amount);

	// Called when a reward video ends; no video plays here, so never.
	public static V4VCResultDelegate OnV4VCResult;

	public static void Configure(string appVersion, string appId, string[] zoneIds)
	{
		Debug.Log("[ads] AdColony configure reached the stand-in (" + zoneIds.Length + " zones): no ad network");
	}

	public static bool IsV4VCAvailable(string zoneId)
	{
		Debug.Log("[ads] AdColony video for zone " + zoneId + ": none available");
		return false;
	}

	public static bool ShowV4VC(bool popup, string zoneId)
	{
		Debug.Log("[ads] AdColony show video for zone " + zoneId + " reached the stand-in: nothing shown");
		return false;
	}
}

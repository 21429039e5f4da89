using UnityEngine;

/// <summary>
/// Network state as the device reports it.
/// </summary>
public class NetworkStatus
{
	/// <summary>
	/// True when the internet is reachable through wifi or the carrier network.
	/// </summary>
	public static bool Connected()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}
}

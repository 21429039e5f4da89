using UnityEngine;

/// <summary>
/// Opens the game's page in the store so the player can rate it.
/// </summary>
public class RateUs
{
	/// <summary>
	/// The Google Play page of the game's package, the prefix of its store product ids.
	/// </summary>
	private const string c_StoreUrl = "market://details?id=com.seldetro.cb1";

	private static RateUs sInstance = null;
	public static RateUs Instance
	{
		get
		{
			if(sInstance == null)
			{
				sInstance = new RateUs();
			}
			return sInstance;
		}
	}

	public void Open()
	{
		Application.OpenURL(c_StoreUrl);
	}
}

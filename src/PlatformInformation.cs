/// <summary>
/// Build facts the engine does not give at run time.
/// </summary>
public class PlatformInformation
{
	/// <summary>
	/// The bundle version set in the player settings when the game is built.
	/// </summary>
	private const string c_BundleVersion = "1.0";

	public static string GetBundleVersion()
	{
		return c_BundleVersion;
	}
}

/*
 * At startup picks the "Fastest" quality level on devices with at most 600 MB of system memory,
 * unless an Android screen-type check has set bLowdef. It then logs the active level and every
 * level name.
 */
using UnityEngine;

public class QualitySettingsManager : MonoBehaviour
{
	void Start ()
	{
		//for phones or small screens
		bool bLowdef = false;
		if (Application.platform == RuntimePlatform.Android) {
			// Compares a screen-type value from a Java helper class with Android's
			// SCREENLAYOUT_SIZE_NORMAL, read through JNI; a larger value sets bLowdef.
			AndroidJavaClass pluginClass = new AndroidJavaClass ("com.sellaria.util.DeviceInfo");
			AndroidJavaClass configuration = new AndroidJavaClass ("android.content.res.Configuration");
			System.IntPtr layoutParamClassPtr = AndroidJNI.GetStaticFieldID (configuration.GetRawClass (), "SCREENLAYOUT_SIZE_NORMAL", "I");
			int layoutNormal = AndroidJNI.GetStaticIntField (configuration.GetRawClass (), layoutParamClassPtr);

			bLowdef = pluginClass.CallStatic<int> ("GetScreenType")> layoutNormal;

				}

		// systemMemorySize is in megabytes; values of 0 or less skip the change.
		if (!bLowdef && SystemInfo.systemMemorySize > 0 && SystemInfo.systemMemorySize <= 600) {
			Debug.Log("QUALITY FASTEST ");
			SetQualityLevelByName ("Fastest");
		}
		

		Debug.Log ("QUALITY IS : " + QualitySettings.GetQualityLevel ());
		
			for(int i=0;i<QualitySettings.names.Length;i++){
				Debug.Log(i+": "+QualitySettings.names[i]);
			}
	}
	
	/// <summary>
	/// Sets the first level whose name matches exactly; with no match only an error is logged.
	/// </summary>
	void SetQualityLevelByName (string name) {
		for (int i=0, imax = QualitySettings.names.Length; i < imax; ++i) {
			if (name == QualitySettings.names [i]) {
				QualitySettings.SetQualityLevel(i);
				return;
			}
		}		
		
		Debug.LogError ("unsupported quality level");
	}
}

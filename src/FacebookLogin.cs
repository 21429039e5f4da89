/*
 * On click, logs the click and asks the FacebookMenuHandler singleton to log into Facebook.
 */
using UnityEngine;

public class FacebookLogin : MonoBehaviour
{

	void OnClick ()
	{
		Debug.Log("FacebookLogin OnClick");
		MonoSingleton<FacebookMenuHandler>.Instance.LoggIntoFacebookAccount ();
	}


}

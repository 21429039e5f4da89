/*
 * On click, logs out through Facebook_Handler and hides the popup if one is assigned.
 */
using UnityEngine;

public class FacebookLogout : MonoBehaviour 
{
	public GameObject popup;
	void OnClick ()
	{
		Debug.Log("LOG OUT FACEBOOK");
		Facebook_Handler.Instance.FB_Logout();
		if(popup != null)
		{
			popup.SetActive(false);
		}
	}
}

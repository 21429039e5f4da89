/*
 * Forwards a click on this object to the FacebookMenuManager singleton's OnIconClick.
 */
using UnityEngine;

public class FacebookFriendListButton : MonoBehaviour {
	
	
	void OnClick() {
		MonoSingleton<FacebookMenuManager>.Instance.OnIconClick ();
	}
}

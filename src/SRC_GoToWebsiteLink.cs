/*
 * Opens the inspector-set url when clicked.
 */
using UnityEngine;

public class SRC_GoToWebsiteLink : MonoBehaviour {
	
	public string url;
	
	void OnClick() 
	{
		Application.OpenURL(url);
	}
}

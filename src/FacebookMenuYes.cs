/*
 * Shows an error in the dialog and reveals close, hidden again when disabled.
 */
using UnityEngine;

public class FacebookMenuYes : MonoBehaviour 
{
	public UILabel dialog_text;
	public GameObject close;
	
	void OnEnable () 
	{
		
	}
	
	void OnDisable () 
	{
		close.SetActive(false);
	}
	
	public void OnFail(string error)
	{
		dialog_text.text = error;
		close.SetActive(true);
	}
}

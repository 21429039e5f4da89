/*
 * Sends clicks to the tally manager; FacebookPost toggles the dialog buttons exposed here.
 */
using UnityEngine;

public class FacebookShareButton : MonoSingleton<FacebookShareButton> 
{
	public GameObject post_menu;
	public GameObject yesButton;
	public GameObject noButton;
	public GameObject closeButton;
	
	void OnClick() 
	{
		FacebookTallyManager.Instance.onShareClick();		
	}
}

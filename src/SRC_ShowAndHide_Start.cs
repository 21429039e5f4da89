/*
 * While a ranger exists, reapplies the show and hide lists on every OnGUI call; otherwise nothing
 * is changed or reverted.
 */
using UnityEngine;

public class SRC_ShowAndHide_Start : MonoBehaviour {
		
	public GameObject[] ShowItems;
	public GameObject[] HideItems;
	
	void OnGUI()
	{
		if(SaveGameManager.Instance.DoesRangerExist())
		{
			for (int i=0; i<ShowItems.Length; i++)
			{
				NGUITools.SetActive(ShowItems[i], true);
			}
			
			for (int i=0; i<HideItems.Length; i++)
			{
				NGUITools.SetActive(HideItems[i], false);
			}
		}
	}
}

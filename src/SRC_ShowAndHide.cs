/*
 * Toggles groups of UI objects on click, with a separate path for an object whose name contains
 * "04 Gems".
 */
using UnityEngine;

public class SRC_ShowAndHide : MonoBehaviour {
		
	public GameObject[] ShowItems;
	public GameObject[] HideItems;
	
	VservPlugin vservPlugin;
	
	public void OnClick()
	{
		if(transform.name.Contains("04 Gems"))
		{
			Debug.Log("ON CLICK IS HERE");
			// Panels switch only when this returns false; when it returns true the click just sets
			// StorePurchase.FromStore and no panel changes.
			if(StoreManager.Instance.GetDataOnWifiEnable() == false)
			{
				for (int i=0; i<ShowItems.Length; i++)
				{
					Debug.Log("ON CLICK IS HERE1111");
					NGUITools.SetActive(ShowItems[i], true);
				}
				
				for (int i=0; i<HideItems.Length; i++)
				{
					NGUITools.SetActive(HideItems[i], false);
				}
			}
			else
			{
				StorePurchase.FromStore = true;
			}
				
		}
		else
		{
			for (int i=0; i<ShowItems.Length; i++)
			{
				// A shown item whose name contains "Conf" also clears PopUpState.IsActive before
				// it is activated.
				if(ShowItems[i].name.Contains("Conf"))
				{
					PopUpState.IsActive = false;
				}
				
				NGUITools.SetActive(ShowItems[i], true);
			}
			
			for (int i=0; i<HideItems.Length; i++)
			{
				NGUITools.SetActive(HideItems[i], false);
			}
		}
	}
	
	/// <summary>
	/// Same show and hide as a normal click, but unconditional, and it clears FromStore instead of
	/// setting it.
	/// </summary>
	public void ShowGemPanel()
	{
		StorePurchase.FromStore = false;
		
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

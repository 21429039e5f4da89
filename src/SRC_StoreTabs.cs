/*
 * A click shows ShowPanel1 and hides the three other panels; showing runs first, so a panel
 * assigned to both ends hidden.
 */
using UnityEngine;

public class SRC_StoreTabs : MonoBehaviour {
	
	public GameObject ShowPanel1;
	public GameObject HidePanel1;
	public GameObject HidePanel2;
	public GameObject HidePanel3;
	
	void OnClick()
	{
		NGUITools.SetActive(ShowPanel1, true) ;
		NGUITools.SetActive(HidePanel1, false) ;
		NGUITools.SetActive(HidePanel2, false) ;
		NGUITools.SetActive(HidePanel3, false) ;
	}
}

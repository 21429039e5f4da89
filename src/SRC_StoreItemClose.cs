/*
 * Hides the assigned pop-up object when this object is clicked.
 */
using UnityEngine;

public class SRC_StoreItemClose : MonoBehaviour {
	
	public GameObject HidePopUp;
	
	void OnClick()
	{
		NGUITools.SetActive(HidePopUp, false) ;
	}
}

/*
 * A click resets each listed item's SRC_FlipItemStore rotation; an item lacking that component
 * throws.
 */
using UnityEngine;

public class SRC_StoreReset : MonoBehaviour {
	
	public GameObject[] items;
	
	public void OnClick()
	{
		for(int i=0; i<items.Length; i++)
		{
			items[i].GetComponent<SRC_FlipItemStore>().ResetRotation();
		}
	}
}

/*
 * Re-lays out the UITable on this object each time the object is enabled.
 */
using UnityEngine;

public class FacebookFriendListRepositionTable : MonoBehaviour 
{
	void Start () 
	{
	
	}
	
	void Update ()
	{
	
	}

	void OnEnable ()
	{
		GetComponent<UITable>().Reposition();
	}
}

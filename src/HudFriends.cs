/*
 * Holds references to the friends panel and table; Start and OnGUI are empty.
 */
using UnityEngine;


public class HudFriends : MonoBehaviour
{
	public UIDraggablePanel friendsPanel;
	
	public UITable friendsTable;	
	

	// Use this for initialization
	void Start () 
	{
	}
	
	
	
	private void OnGUI()
	{

    }
}

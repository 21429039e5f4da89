using UnityEngine;

public class PopUpStateAdColony : MonoBehaviour {

	/// <summary>
	/// Set true in Start and again every frame while this component is enabled.
	/// </summary>
	public static bool IsActiveAdColony = false;
	// Use this for initialization
	void Start () 
	{
		IsActiveAdColony = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		IsActiveAdColony = true;
	}
}

using UnityEngine;

public class SecondchanceActive : MonoBehaviour {
	
	/// <summary>
	/// Static, so the value outlives scene loads and is shared by all instances. Start sets it
	/// true, and nothing here sets it back to false.
	/// </summary>
	public static bool bSecondChanceActive = false;
	
	// Use this for initialization
	void Start () {
	
		bSecondChanceActive = true;
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

using UnityEngine;

public class StorePopUpStop : MonoBehaviour {
	
	/// <summary>
	/// Per instance, unlike the static flag in SecondchanceActive. Each new instance starts false
	/// until its Start runs.
	/// </summary>
	bool	stopPopUpOnce = false;

	// Use this for initialization
	void Start () {
	
		stopPopUpOnce = true;
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

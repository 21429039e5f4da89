using UnityEngine;

public class PowerupAnimation : MonoBehaviour 
{

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Turns 5 degrees every frame, so spin speed follows the frame rate.
		gameObject.transform.Rotate(0f,5f,0f);
	}
	
}

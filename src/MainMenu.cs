using UnityEngine;

public class MainMenu : MonoBehaviour {
	

	// Update is called once per frame
	void Update () {
	
		// Any key or tap moves on to the first level.
		if(Input.anyKeyDown)
		{
			Application.LoadLevel("Nova Prime_Ranger_T");
		}
	}
}

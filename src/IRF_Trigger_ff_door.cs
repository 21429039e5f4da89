/*
 * Opens the door when the collider named base enters, and closes it after that collider leaves.
 */
using UnityEngine;
using System.Collections;

public class IRF_Trigger_ff_door : MonoBehaviour {

	public bool FinalDoor = false;
	public GameObject door;
	public Renderer doorRenderer;

	void OnTriggerEnter(Collider other) {
		if(other.name == "base") {
			if(!FinalDoor) {
				// The integer maximum is exclusive, so one of the open clips 1 to 5 plays; the
				// final door always uses clip 7.
				int doorNumber = Random.Range(1,6);
				door.animation.Play ("IRF_ff_door_open_" + doorNumber);
			} else {
				door.animation.Play ("IRF_ff_door_open_7");
			}
		}
	}


	void OnTriggerExit(Collider other) {
		if(other.name == "base") {
			// The renderer stays hidden for 0.5 s, then the close clip plays and the renderer
			// reappears.
			doorRenderer.enabled = false;
			StartCoroutine(ReEnableRenderer());
		}
	}

	IEnumerator ReEnableRenderer() {
		yield return new WaitForSeconds (0.5f);
		door.animation.Play ("IRF_ff_door_close");
		doorRenderer.enabled = true;
	}

}

/*
 * Starts the shadow fade in or out, restarting t at 0, when a collider named "base" enters or
 * leaves this trigger.
 */
using UnityEngine;

public class PlayerShadow_trigger : MonoBehaviour {
	public Color colorShadow;

	void OnTriggerEnter (Collider other) {
		if(other.name == "base"){
			PlayerShadow.t = 0;
			PlayerShadow.on_shadow = true;
			PlayerShadow.new_color= colorShadow;
		}
	}

	void OnTriggerExit (Collider other) {
		if(other.name == "base"){
			PlayerShadow.t = 0f;
			PlayerShadow.on_shadow = false;
		}
	}
}

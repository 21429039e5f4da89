/*
 * Toggles the notifications panel: each click plays the "Notifications" animation forward, then in
 * reverse on the next click.
 */
using UnityEngine;

public class SRC_NotificationsButton : MonoBehaviour {

	public Animation anim;

	private bool opened;

	// Use this for initialization
	void Start () {
		// Starting as opened makes the first click play the animation forward.
		opened = true;
	}

	private void OnClick(){
		if (opened) {
			ActiveAnimation.Play(anim, "Notifications", AnimationOrTween.Direction.Forward);
			opened = false;
		}else{
			ActiveAnimation.Play(anim, "Notifications", AnimationOrTween.Direction.Reverse);
			opened = true;
		}
	}
}

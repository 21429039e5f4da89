/*
 * When a collider enters this trigger, the screen fades out and back in, and all HUD buttons are
 * disabled if a HUD exists.
 */
using UnityEngine;

public class EndlevelFadeOut : MonoBehaviour
{

    void OnTriggerEnter(Collider other) {

        // Amount 1 over 2 seconds fades fully out; iTween then calls FadeBackIn by name on this
        // object, which fades back to clear in 1 second.
        iTween.CameraFadeTo(
            iTween.Hash(
                "amount", 1,
                "time", 2,
                "oncomplete", "FadeBackIn",
                "oncompletetarget", gameObject
            )
        );

        if (HudManager.Instance != null) {
            HudManager.Instance.EnableAllButtons(false);
        }
    }

    void FadeBackIn() {

        iTween.CameraFadeTo(
            iTween.Hash(
                "amount", 0,
                "time", 1
            )
        );
    }
}

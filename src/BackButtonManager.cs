/*
 * Turns the Escape key, which Unity also reports for the Android back button, into the action of
 * one on-screen back control chosen by myFunction in the inspector. Each frame Update checks for
 * the key press and then, per mode, shows the back button object, forwards a click to it, or hides
 * the current screen. In Game mode the HudManager singleton decides the path: with a HUD the press
 * acts like tapping the pause button, and without one it hides the current screen and shows the
 * back button.
 */
using UnityEngine;

public class BackButtonManager : MonoBehaviour
{
    public enum ButtonFunction
    {
        None,
        Game,
        PauseMenu,
        MainMenu
    }

    /// <summary>
    /// Selects the branch in Update; None makes the key press do nothing.
    /// </summary>
    public ButtonFunction myFunction;
    public GameObject guiCurrentScreen;
    public GameObject guiBackButton;
    public GameObject dailySupplyCrate;

    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            Debug.Log("here for a cause1#################11111 ");
            Debug.Log("Called from: " + myFunction);

            switch (myFunction) {
            case ButtonFunction.MainMenu:
                Debug.Log("Out " + myFunction);
                guiBackButton.SetActive( true ); 
                break;
            case ButtonFunction.Game:
                if (HudManager.Instance != null) {
                    Debug.Log("here for a cause1#################11111: " + HudManager.Instance.IsPauseButtonActivated());
                    Debug.Log("here for a cause1: " + HudManager.Instance.ButtonsEnabled);

                    // The pause button is clicked only while the HUD accepts input, the pause button
                    // is active and time is running, so a back press while already paused does not
                    // pause again.
                    if (HudManager.Instance.ButtonsEnabled && HudManager.Instance.IsPauseButtonActivated() && Time.timeScale > 0f) {
                        // Every UIButtonPlayAnimation on the back button object is fired before
                        // the UIButtonOnClick, so the pause button's animations play just as on a
                        // real tap.
                        UIButtonPlayAnimation[] Anim = guiBackButton.GetComponents<UIButtonPlayAnimation>();
                        for (int i = 0; i < Anim.Length; i++) {
                            Anim[i].OnClick();
                        }
                        guiBackButton.GetComponent<UIButtonOnClick>().OnClick();
                    }
                } else {
                    Debug.Log("control back to main menu");
                    guiCurrentScreen.SetActive( false );
                    guiBackButton.SetActive( true );
                }
                break;
            case ButtonFunction.PauseMenu:
                // The current screen is hidden first, then the back button's own click handler
                // takes over.
                guiCurrentScreen.SetActive( false );
                guiBackButton.GetComponent<UIButtonOnClick>().OnClick();
                break;
            default:
                break;
            }
        }
    }
}

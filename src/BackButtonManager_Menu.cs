/*
 * Maps Escape to the back action of one of several menu and in-game screens, picked by myFunction.
 * Most modes follow one pattern driven by the shared PopUpState.IsActive flag: if a pop-up is
 * open, the press closes it and clears the flag; otherwise it hides guiCurrentScreen and shows
 * guiBackButton, returning to the previous screen. Game and PauseMenu instead forward the press to
 * the back button's click handler, and the in-game modes start the HUD countdown or reopen a
 * pop-up.
 */
using UnityEngine;

public class BackButtonManager_Menu : MonoBehaviour {
    public enum ButtonFunction
    {
        None,
        Game,
        PauseMenu,
        MainMenu,
        TreeHouseDeleteProfile,
        Configuration,
        Store,
        InGameInventory,
        InGameStore,
        MenuAdColony
    }

    public ButtonFunction myFunction;
    public GameObject guiCurrentScreen;
    public GameObject guiBackButton;
    public GameObject guiPopUpScreen;
    /// <summary>
    /// Only the Store branch uses this; it is hidden together with guiPopUpScreen.
    /// </summary>
    public GameObject guiPopUpFailScreen;


    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {

            switch (myFunction) {

            case ButtonFunction.MainMenu:
                Debug.Log("Out " + myFunction);

                // In MainMenu a pop-up press hides guiBackButton itself and the pop-up if
                // assigned, while a plain press makes guiBackButton active, so guiBackButton must
                // be assigned and guiPopUpScreen may be left empty.
                if (PopUpState.IsActive) {
                    Debug.Log("Called guiBackButton.name: " + guiBackButton.name);
                    Debug.Log("Called guiCurrentScreen.name:" + guiCurrentScreen.name);
                    guiBackButton.SetActive( false );
                    PopUpState.IsActive = false;
                    if (guiPopUpScreen != null) {
                        guiPopUpScreen.SetActive( false );
                    }
                } else if (!PopUpState.IsActive) {
                    Debug.Log("Called from1234: " + PopUpState.IsActive);
                    guiBackButton.SetActive( true );
                }
                break;
            case ButtonFunction.Game:
                if (HudManager.Instance != null) {
                    // Unlike BackButtonManager, the click is also withheld while the HUD countdown
                    // is showing, and a zero timeScale only skips the animations: the
                    // UIButtonOnClick still fires, so a back press while paused reaches the pause
                    // button's handler.
                    if (HudManager.Instance.ButtonsEnabled && HudManager.Instance.IsPauseButtonActivated() && !HudManager.Instance.countdown.activeSelf) {
                        if (Time.timeScale > 0f) {
                            UIButtonPlayAnimation[] Anim = guiBackButton.GetComponents<UIButtonPlayAnimation>();
                            for (int i = 0; i < Anim.Length; i++) {
                                Anim[i].OnClick();
                            }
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
                Debug.Log("In Pause Menu");
                guiBackButton.GetComponent<UIButtonOnClick>().OnClick();
                break;

            case ButtonFunction.TreeHouseDeleteProfile:
                if (PopUpState.IsActive) {
                    Debug.Log("Called guiBackButton.name: " + guiBackButton.name);
                    Debug.Log("Called guiCurrentScreen.name:" + guiCurrentScreen.name);
                    guiPopUpScreen.SetActive( false );
                    PopUpState.IsActive = false;
                } else {
                    Debug.Log("Called from1234: " + PopUpState.IsActive);
                    guiCurrentScreen.SetActive( false );
                    guiBackButton.SetActive( true );
                }
                break;
            case ButtonFunction.Configuration:
                // Saves and returns to the main menu, as the panel's Back button does.
                if (PopUpState.IsActive) {
                    Debug.Log("Called guiBackButton.name: " + guiBackButton.name);
                    Debug.Log("Called guiCurrentScreen.name:" + guiCurrentScreen.name);
                } else {
                    Debug.Log("Called guiBackButton.name1: " + guiBackButton.name);
                    Debug.Log("Called guiCurrentScreen.name1:" + guiCurrentScreen.name);
                }
                // Runs in both pop-up states, since the branches above only log; the save is
                // flushed before the screen is hidden.
                UIButtonManager.Instance.SaveFlush();
                guiCurrentScreen.SetActive( false );
                guiBackButton.SetActive( true );
                break;
            case ButtonFunction.Store:
                if (PopUpState.IsActive) {
                    Debug.Log("Called guiBackButton.name: " + guiBackButton.name);
                    Debug.Log("Called guiCurrentScreen.name:" + guiCurrentScreen.name);
                    guiPopUpScreen.SetActive( false );
                    guiPopUpFailScreen.SetActive( false );
                    PopUpState.IsActive = false;
                } else {
                    Debug.Log("Called from1234: " + PopUpState.IsActive);
                    guiCurrentScreen.SetActive( false );
                    guiBackButton.SetActive( true );
                }
                break;
            case ButtonFunction.InGameInventory:
                Debug.Log("In Game Inventory:");
                // Activates the HUD countdown object and starts its animation, then hides the
                // inventory screen.
                NGUITools.SetActive( HudManager.Instance.countdown, true );
                SRC_HUDCountdown.Instance.CountdownAnim();
                guiCurrentScreen.SetActive( false );
                break;
            case ButtonFunction.InGameStore:
                Debug.Log("ButtonFunction.InGameStore:");
                guiCurrentScreen.SetActive( false );
                guiBackButton.SetActive( true );
                // Leaving the store reopens guiPopUpScreen rather than closing it, and leaves
                // PopUpState unchanged.
                guiPopUpScreen.SetActive( true );
                break;
            case ButtonFunction.MenuAdColony:
                // MenuAdColony only logs; the key press changes no screen state here.
                Debug.Log("ButtonFunction.MenuAdColony");
                break;
            default:
                break;
            }
        }
    }
}

/*
 * Handles Escape inside the in-game store and the menu configuration screen by swapping which GUI
 * objects are active. The store branch reads two static flags owned elsewhere:
 * BackButtonManager_Comsumable.fromInventory picks between the normal screen set and the
 * Secondchance set, and PopUpState.IsActive decides whether the press only closes an open pop-up
 * or leaves the whole screen. Closing a pop-up clears PopUpState.IsActive, so the next press goes
 * one level further back.
 */
using UnityEngine;

class BackButtonManager_IngameInventory : MonoBehaviour
{
    public enum ButtonFunction
    {
        None,
        InGameStore,
        MenuConfiguration
    }

    public ButtonFunction myFunction;
    public GameObject guiCurrentScreen;
    public GameObject guiBackButton;
    public GameObject guiPopUpScreen;
    public GameObject guiHudScreen;
    /// <summary>
    /// Second set of screen references, used instead of the first when fromInventory is true; the
    /// Secondchance pop-up may be left unset for the normal path, where it is null-checked.
    /// </summary>
    public GameObject SecondchanceguiCurrentScreen;
    public GameObject SecondchanceguiBackButton;
    public GameObject SecondchanceguiPopUpScreen;
    public GameObject SecondchanceguiHudScreen;

    void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {

            Debug.Log(" IN BackButtonManager_IngameInventory" + this.transform.name);
            switch (myFunction) {
                case ButtonFunction.InGameStore:
                // With fromInventory false, an open pop-up is closed and the store screen stays;
                // otherwise the store closes and the back button and HUD return.
                if (!BackButtonManager_Comsumable.fromInventory) {
                    Debug.Log("HudInGameShop.Instance!=null");
                    HudInGameShop.bInventoryActive = false;
                    if (PopUpState.IsActive) {
                        guiPopUpScreen.SetActive( false );
                        guiCurrentScreen.SetActive( true );
                        PopUpState.IsActive = false;
                        if (SecondchanceguiPopUpScreen != null) {
                            SecondchanceguiPopUpScreen.SetActive( false );
                        }
                    } else {
                        guiCurrentScreen.SetActive( false );
                        guiBackButton.SetActive( true );
                        guiHudScreen.SetActive( true );
                    }
                } else {
                    // With fromInventory true, a pop-up closes back to the Secondchance store
                    // screen with fromInventory kept true; otherwise second chance is marked
                    // inactive, the store screen hides and the HudInGameShop singleton is closed.
                    if (PopUpState.IsActive) {
                        Debug.Log("ButtonFunction.InGameStore:PopUpState.IsActive == true");
                        PopUpState.IsActive = false;
                        SecondchanceguiCurrentScreen.SetActive( true );
                        SecondchanceguiPopUpScreen.SetActive( false );
                        SecondchanceguiHudScreen.SetActive( false );
                        BackButtonManager_Comsumable.fromInventory = true;
                    } else {
                        Debug.Log("ButtonFunction.InGameStore:");
                        SecondchanceActive.bSecondChanceActive = false;
                        SecondchanceguiCurrentScreen.SetActive( false );
                        SecondchanceguiBackButton.SetActive( true );
                        MonoSingleton<HudInGameShop>.Instance.Close();
                    }
                }
                break;
            case ButtonFunction.MenuConfiguration:
                // Both branches hide the pop-up and show the back button; a pop-up press keeps the
                // configuration screen and hides the HUD, while a plain press hides the screen and
                // shows the HUD.
                if (PopUpState.IsActive) {
                    Debug.Log("ButtonFunction.MenuConfiguration -- TRUE");
                    guiPopUpScreen.SetActive( false );
                    guiBackButton.SetActive( true );
                    guiCurrentScreen.SetActive( true );
                    guiHudScreen.SetActive( false );
                    PopUpState.IsActive = false;
                } else {
                    Debug.Log("ButtonFunction.InGameStore:-- FALSE");
                    guiPopUpScreen.SetActive( false );
                    guiBackButton.SetActive( true );
                    guiCurrentScreen.SetActive( false );
                    guiHudScreen.SetActive( true );
                }
                break;
            default:
                break;
            }
        }
    }

    /// <summary>
    /// Hides the HUD's second-chance panel and records the choice in GameLogic as Used when bUseIt
    /// is true, Canceled otherwise.
    /// </summary>
    void SecondChance(bool bUseIt) {
        string useIt = string.Empty;

        NGUITools.SetActive( HudManager.Instance.guiSecondChance, false );
        if (bUseIt) {
            GameLogic.Instance.SecondChanceResult = GameLogic.ESecondChanceResult.Used;
            useIt = "Yes";
        } else {
            GameLogic.Instance.SecondChanceResult = GameLogic.ESecondChanceResult.Canceled;
            useIt = "No";
        }
    } 
}

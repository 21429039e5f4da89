/*
 * On Escape in InGameMenu mode, forwards a click to the UIButtonOnClick on currentScreenBtn, so
 * the back key behaves like pressing that on-screen button; in None mode the key is ignored.
 */
using UnityEngine;

class BackButtonManager_Ingame : MonoBehaviour {
    public enum ButtonFunction
    {
        None,
        InGameMenu,
    }

    public ButtonFunction myFunction;
    public GameObject currentScreenBtn;

    // Update is called once per frame
    void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            Debug.Log("BackButtonManager_Ingame  -- BackButtonManager_Ingame");
            switch (myFunction) {
            case ButtonFunction.InGameMenu:
                currentScreenBtn.GetComponent<UIButtonOnClick>().OnClick();
                break;
            }
        }
    }
}

/*
 * On Escape in InGameInventory mode, plays the inventory button's animation through SRC_Inventory
 * when one is assigned. Every frame it also clears the shared fromInventory flag.
 */
using UnityEngine;

class BackButtonManager_Inventory : MonoBehaviour
{
    public enum ButtonFunction
    {
        None,
        InGameInventory,
    }

    public ButtonFunction myFunction;
    public SRC_Inventory inventoryBtn;

    INGAMESTOREBack myenum;

    // Update is called once per frame
    void Update() {

        // Cleared every frame regardless of input; BackButtonManager_Comsumable sets it true in
        // its own Update.
        BackButtonManager_Comsumable.fromInventory = false;

        if (Input.GetKeyDown(KeyCode.Escape)) {

            Debug.Log("in BackButtonManager_Inventory");
            switch (myFunction) {
                case ButtonFunction.InGameInventory:
                if (inventoryBtn != null) {
                    inventoryBtn.PlayInventoryBtnAnim();
                }
                break;
            }
        }
    }
}

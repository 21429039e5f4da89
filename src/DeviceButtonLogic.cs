using UnityEngine;

public class DeviceButtonLogic : MonoBehaviour
{
    public GameObject popUpMenu;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        // GetKey is true on every frame the key is held, so the popup is set active repeatedly
        // while back is down.
        if (Input.GetKey(KeyCode.Escape)) {
            popUpMenu.SetActive( true );
        }
    }
}

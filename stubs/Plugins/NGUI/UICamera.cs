// Stand-in for NGUI's UICamera (outside plug-in, not in the repository): turns the host's click on an object into NGUI's touch messages.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	// Touches held down at the moment (the host's click holds one).
	public static int touchCount;
	// True while a text field has the keyboard; no input field exists here.
	public static bool inputHasFocus;

	// An object takes clicks when it is active and its collider is enabled.
	public static bool IsClickable(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;
		Collider col = go.GetComponent<Collider>();
		return col != null && col.enabled;
	}

	// The host's click: OnPress(true), OnPress(false) then OnClick, sent to every component of the object.
	public static bool Click(GameObject go)
	{
		if (!IsClickable(go)) return false;
		touchCount = 1;
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		touchCount = 0;
		if (go) go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		if (IsClickable(go)) go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		return true;
	}
}

using UnityEngine;

/// <summary>
/// Sends out a notification on key press and on key release.
/// </summary>

[AddComponentMenu("Game/UI/Button Key Binding")]
public class UIButtonKeyBinding : MonoBehaviour
{
	/// <summary>
	/// Key to trigger the event with.
	/// </summary>

	public KeyCode keyCode;

	/// <summary>
	/// Check the input on every update.
	/// </summary>

	void Update ()
	{
		// Keys are ignored while an input field has focus, so typing does not fire the button.
		if (!UICamera.inputHasFocus)
		{
			if (keyCode == KeyCode.None) return;

			if (Input.GetKeyDown(keyCode))
			{
				SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			}

			if (Input.GetKeyUp(keyCode))
			{
				SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
				// A key release sends OnPress(false) and then OnClick, the same order as a real
				// press, to every component on this object.
				SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}

using UnityEngine;

/// <summary>
/// This script sets the active state of a target game object when the button is clicked.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class UIButtonActivate : MonoBehaviour
{
	/// <summary>
	/// Target game object on which to activate or deactivate components.
	/// </summary>

	public GameObject target;
	/// <summary>
	/// Applied as-is on every click: true shows the target and false hides it; it is never toggled.
	/// </summary>
	public bool state = true;

	/// <summary>
	/// Set the target's active state on click.
	/// </summary>

	void OnClick ()
	{
		if (target != null) NGUITools.SetActive(target, state);
	}
}

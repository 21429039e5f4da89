using UnityEngine;

/// <summary>
/// Button script that will enable/disable behaviors/objects on press.
/// </summary>

public class SRC_Buttons : MonoBehaviour
{
	/// <summary>
	/// Picks which NGUI event fires the action; only one trigger applies per component.
	/// </summary>
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
	}
	public enum Action
	{
		Enable,
		Disable,
		Toggle,
	}
	/// <summary>
	/// Behaviors to affect.
	/// </summary>

	public Behaviour[] behaviors;
	/// <summary>
	/// Colliders to affect.
	/// </summary>

	public Collider[] colliders;
	/// <summary>
	/// Objects to activate.
	/// </summary>

	public GameObject[] objects;
	/// <summary>
	/// What action to take on the targets.
	/// </summary>

	public Action action;
	/// <summary>
	/// When to trigger the action.
	/// </summary>

	public Trigger trigger = Trigger.OnClick;
	
	/// <summary>
	/// Applies the same action to every listed behaviour, collider and object. Empty arrays do
	/// nothing, but null entries throw.
	/// </summary>
	void DoStuff ()
	{
		if (behaviors != null)
		{
			foreach (Behaviour b in behaviors)
			{
				if (action == Action.Enable) b.enabled = true;
				else if (action == Action.Disable) b.enabled = false;
				else if (action == Action.Toggle) b.enabled = !b.enabled;
			}
		}

		if (colliders != null)
		{
			foreach (Collider c in colliders)
			{
				if (action == Action.Enable) c.enabled = true;
				else if (action == Action.Disable) c.enabled = false;
				else if (action == Action.Toggle) c.enabled = !c.enabled;
			}
		}

		if (objects != null)
		{
			foreach (GameObject go in objects)
			{
				if (action == Action.Enable) NGUITools.SetActive(go, true);
				else if (action == Action.Disable) NGUITools.SetActive(go, false);
				else if (action == Action.Toggle) NGUITools.SetActive(go, !go.activeInHierarchy);
			}
		}
	}

	/// <summary>
	/// Hover fires on enter or exit depending on trigger; a disabled component ignores every event.
	/// </summary>
	void OnHover (bool isOver) { if (enabled && ((isOver && trigger == Trigger.OnMouseOver) || (!isOver && trigger == Trigger.OnMouseOut))) DoStuff(); }
	/// <summary>
	/// OnPress handles both press and release, told apart by isPressed.
	/// </summary>
	void OnPress (bool isPressed) { if (enabled && ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease))) DoStuff(); }
	void OnClick () { if (enabled && trigger == Trigger.OnClick) DoStuff(); }
}

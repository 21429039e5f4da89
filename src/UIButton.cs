using UnityEngine;

/// <summary>
/// This script extends UIButtonColor to add support for disabling the collider when the button is disabled.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button")]
public class UIButton : UIButtonColor
{
	/// <summary>
	/// Color to assign when the button is disabled.
	/// </summary>

	public Color disabledColor = Color.grey;

	protected override void OnEnable ()
	{
		// A button that is disabled when enabled snaps straight to disabledColor and skips the
		// base enable logic.
		if (isEnabled)
		{
			base.OnEnable();
		}
		else
		{
			UpdateColor(false, true);
		}
	}

	/// <summary>
	/// Visual feedback.
	/// </summary>

	public override void OnHover (bool isOver)
	{
		if (isEnabled) base.OnHover(isOver);
	}

	/// <summary>
	/// Visual feedback.
	/// </summary>

	public override void OnPress (bool isPressed)
	{
		if (isEnabled) base.OnPress(isPressed);
	}

	/// <summary>
	/// Whether the button should be enabled.
	/// </summary>

	public bool isEnabled
	{
		get
		{
			Collider col = collider;
			// Enabled state lives entirely in the collider: no collider counts as disabled, and
			// the setter then does nothing.
			return col && col.enabled;
		}
		set
		{
			Collider col = collider;

			if (!col) return;

			// The color is tweened only on a real change, so setting the same value twice starts
			// no tween.
			if (col.enabled != value)
			{
				col.enabled = value;
				UpdateColor(value, false);
			}
		}
	}

	/// <summary>
	/// Update the button's color based on whether it's currently active or not.
	/// </summary>

	public void UpdateColor (bool shouldBeEnabled, bool immediate)
	{
		if (tweenTarget)
		{
			// Init runs once here if it has not already run, before defaultColor is read.
			if (!mStarted)
			{
				mStarted = true;
				Init();
			}

			Color c = shouldBeEnabled ? defaultColor : disabledColor;
			TweenColor tc = TweenColor.Begin(tweenTarget, 0.15f, c);
			// Immediate mode sets the final color at once and disables the 0.15 s tween.
			if (immediate) { tc.color = c;  tc.enabled = false; }
		}
	}
}

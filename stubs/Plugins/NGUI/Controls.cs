// Stand-in for NGUI's UISlider, UICheckbox, UIPopupList, UIButtonColor and UIButtonPlayAnimation (outside plug-in, not in the repository): they keep their value and tell their receiver when it changes.
using System.Collections.Generic;
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";
	float mValue = 1f;

	// 0..1; a change is sent to eventReceiver's functionName with the new value.
	public float sliderValue
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == mValue) return;
			mValue = v;
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
				eventReceiver.SendMessage(functionName, mValue, SendMessageOptions.DontRequireReceiver);
		}
	}
}

public class UICheckbox : MonoBehaviour
{
	public GameObject eventReceiver;
	public string functionName = "OnActivate";
	bool mChecked;

	// A change is sent to eventReceiver's functionName with the new state.
	public bool isChecked
	{
		get { return mChecked; }
		set
		{
			if (value == mChecked) return;
			mChecked = value;
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
				eventReceiver.SendMessage(functionName, mChecked, SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnClick() { if (enabled) isChecked = !isChecked; }
}

public class UIPopupList : MonoBehaviour
{
	public delegate void OnSelectionChange(string item);

	public List<string> items = new List<string>();
	public GameObject eventReceiver;
	public string functionName = "OnSelectionChange";
	public OnSelectionChange onSelectionChange;
	public UILabel textLabel;
	string mSelection;

	// A new selection is shown on textLabel and sent to onSelectionChange and to eventReceiver's functionName.
	public string selection
	{
		get { return mSelection; }
		set
		{
			if (value == mSelection) return;
			mSelection = value;
			if (textLabel != null) textLabel.text = value;
			if (onSelectionChange != null) onSelectionChange(mSelection);
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
				eventReceiver.SendMessage(functionName, mSelection, SendMessageOptions.DontRequireReceiver);
		}
	}
}

// Tints tweenTarget's widget on press, back to its starting colour after.
public class UIButtonColor : MonoBehaviour
{
	public GameObject tweenTarget;
	public Color pressed = Color.grey;
	public float duration = 0.2f;

	protected Color mColor = Color.white;
	protected bool mStarted;

	public Color defaultColor
	{
		get { if (!mStarted) { mStarted = true; Init(); } return mColor; }
		set { mColor = value; }
	}

	void Start() { if (!mStarted) { mStarted = true; Init(); } }

	protected void Init()
	{
		if (tweenTarget == null) tweenTarget = gameObject;
		UIWidget w = tweenTarget.GetComponent<UIWidget>();
		if (w != null) mColor = w.color;
	}

	protected virtual void OnEnable() { }

	void OnDisable()
	{
		if (!mStarted || tweenTarget == null) return;
		TweenColor tc = tweenTarget.GetComponent<TweenColor>();
		if (tc != null) { tc.color = mColor; tc.enabled = false; }
	}

	public virtual void OnHover(bool isOver) { }

	public virtual void OnPress(bool isPressed)
	{
		if (!enabled) return;
		if (!mStarted) { mStarted = true; Init(); }
		if (tweenTarget != null) TweenColor.Begin(tweenTarget, duration, isPressed ? pressed : mColor);
	}
}

// The game only calls OnClick on the ones of the back button; none is in a scene here.
public class UIButtonPlayAnimation : MonoBehaviour
{
	public void OnClick() { }
}

// Stand-in for NGUI's UITweener, TweenColor and ActiveAnimation (outside plug-in, not in the repository): they run over time and call back when done.
using UnityEngine;
using AnimationOrTween;

public abstract class UITweener : MonoBehaviour
{
	public delegate void OnFinished(UITweener tween);

	public float duration = 1f;
	public bool ignoreTimeScale = true;
	public GameObject eventReceiver;
	public string callWhenFinished;
	public OnFinished onFinished;

	float mFactor;
	float mDir = 1f;

	protected abstract void OnUpdate(float factor, bool isFinished);

	void Update()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		mFactor = duration > 0f ? Mathf.Clamp01(mFactor + mDir * delta / duration) : (mDir > 0f ? 1f : 0f);
		bool done = mDir > 0f ? mFactor >= 1f : mFactor <= 0f;
		OnUpdate(mFactor, done);
		if (!done) return;
		enabled = false;
		if (onFinished != null) onFinished(this);
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
	}

	public void Play(bool forward)
	{
		mDir = forward ? 1f : -1f;
		enabled = true;
	}

	public void Reset()
	{
		mFactor = mDir > 0f ? 0f : 1f;
		OnUpdate(mFactor, false);
	}

	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mDir = 1f;
		comp.enabled = true;
		return comp;
	}
}

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	public Color color
	{
		get { UIWidget w = GetComponent<UIWidget>(); return w != null ? w.color : to; }
		set { UIWidget w = GetComponent<UIWidget>(); if (w != null) w.color = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished) { color = Color.Lerp(from, to, factor); }

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor tc = Begin<TweenColor>(go, duration);
		tc.from = tc.color;
		tc.to = color;
		if (duration <= 0f) { tc.color = color; tc.enabled = false; }
		return tc;
	}
}

// Plays a legacy Animation clip in unscaled time (it runs while the game is paused), then calls back and may hide the object.
public class ActiveAnimation : MonoBehaviour
{
	public delegate void OnFinished(ActiveAnimation anim);

	public GameObject eventReceiver;
	public string callWhenFinished;
	public OnFinished onFinished;

	Animation mAnim;
	string mClip;
	float mTime;
	float mLength;
	Direction mDir = Direction.Reverse;
	DisableCondition mDisable;

	void Update()
	{
		mTime = Mathf.Clamp(mTime + (int)mDir * Time.unscaledDeltaTime, 0f, mLength);
		bool done = mDir == Direction.Forward ? mTime >= mLength : mTime <= 0f;
		AnimationState state = mAnim != null && mClip != null ? mAnim[mClip] : null;
		if (state != null) { state.time = mTime; if (done) state.enabled = false; }
		if (!done) return;
		enabled = false;
		if (onFinished != null) onFinished(this);
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
		if (mDisable != DisableCondition.DoNotDisable && (int)mDisable == (int)mDir)
			NGUITools.SetActive(gameObject, false);
	}

	public static ActiveAnimation Play(Animation anim, string clipName, Direction playDirection, EnableCondition enableBeforePlay, DisableCondition disableCondition)
	{
		if (anim == null) return null;
		if (!anim.gameObject.activeInHierarchy)
		{
			if (enableBeforePlay != EnableCondition.EnableThenPlay) return null;
			NGUITools.SetActive(anim.gameObject, true);
		}
		ActiveAnimation aa = anim.GetComponent<ActiveAnimation>();
		if (aa == null) aa = anim.gameObject.AddComponent<ActiveAnimation>();
		if (string.IsNullOrEmpty(clipName)) clipName = anim.clip != null ? anim.clip.name : null;
		AnimationState state = clipName != null ? anim[clipName] : null;
		bool sameClip = aa.mAnim == anim && aa.mClip == clipName;
		if (playDirection == Direction.Toggle) playDirection = sameClip && aa.mDir == Direction.Forward ? Direction.Reverse : Direction.Forward;
		aa.mAnim = anim;
		aa.mClip = clipName;
		aa.mLength = state != null ? state.length : 0f;
		if (!sameClip) aa.mTime = 0f;
		// A finished clip starts over from its own end: forward from 0, reverse from its length.
		if (playDirection == Direction.Forward && aa.mTime >= aa.mLength) aa.mTime = 0f;
		if (playDirection == Direction.Reverse && aa.mTime <= 0f) aa.mTime = aa.mLength;
		aa.mDir = playDirection;
		aa.mDisable = disableCondition;
		aa.eventReceiver = null;
		aa.callWhenFinished = null;
		aa.onFinished = null;
		if (state != null)
		{
			anim.Play(clipName);
			state.speed = Mathf.Abs(state.speed) * (int)playDirection;
			state.time = aa.mTime;
		}
		aa.enabled = true;
		return aa;
	}

	public static ActiveAnimation Play(Animation anim, string clipName, Direction playDirection)
	{
		return Play(anim, clipName, playDirection, EnableCondition.DoNothing, DisableCondition.DoNotDisable);
	}

	public static ActiveAnimation Play(Animation anim, Direction playDirection)
	{
		return Play(anim, null, playDirection, EnableCondition.DoNothing, DisableCondition.DoNotDisable);
	}
}

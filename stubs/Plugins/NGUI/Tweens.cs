// Stand-in for NGUI's TweenColor and ActiveAnimation (outside plug-in, not in the repository): they run over time in unscaled time; ActiveAnimation calls back when done.
using UnityEngine;
using AnimationOrTween;

// Tints its object's widget from one colour to another over duration seconds, then disables itself.
public class TweenColor : MonoBehaviour
{
	public float duration = 1f;
	public Color from = Color.white;
	public Color to = Color.white;

	float mFactor;

	public Color color
	{
		get { UIWidget w = GetComponent<UIWidget>(); return w != null ? w.color : to; }
		set { UIWidget w = GetComponent<UIWidget>(); if (w != null) w.color = value; }
	}

	void Update()
	{
		mFactor = duration > 0f ? Mathf.Clamp01(mFactor + Time.unscaledDeltaTime / duration) : 1f;
		color = Color.Lerp(from, to, mFactor);
		if (mFactor >= 1f) enabled = false;
	}

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		TweenColor tc = go.GetComponent<TweenColor>();
		if (tc == null) tc = go.AddComponent<TweenColor>();
		tc.duration = duration;
		tc.mFactor = 0f;
		tc.enabled = true;
		tc.from = tc.color;
		tc.to = color;
		if (duration <= 0f) { tc.color = color; tc.enabled = false; }
		return tc;
	}
}

// Plays a legacy Animation clip in unscaled time (it runs while the game is paused), then calls back.
public class ActiveAnimation : MonoBehaviour
{
	public GameObject eventReceiver;
	public string callWhenFinished;

	Animation mAnim;
	string mClip;
	float mTime;
	float mLength;
	Direction mDir = Direction.Reverse;

	void Update()
	{
		mTime = Mathf.Clamp(mTime + (int)mDir * Time.unscaledDeltaTime, 0f, mLength);
		bool done = mDir == Direction.Forward ? mTime >= mLength : mTime <= 0f;
		AnimationState state = mAnim != null && mClip != null ? mAnim[mClip] : null;
		if (state != null) { state.time = mTime; if (done) state.enabled = false; }
		if (!done) return;
		enabled = false;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
	}

	// Forward or Reverse; an inactive object is not played (null is returned).
	public static ActiveAnimation Play(Animation anim, string clipName, Direction playDirection)
	{
		if (anim == null || !anim.gameObject.activeInHierarchy) return null;
		ActiveAnimation aa = anim.GetComponent<ActiveAnimation>();
		if (aa == null) aa = anim.gameObject.AddComponent<ActiveAnimation>();
		if (string.IsNullOrEmpty(clipName)) clipName = anim.clip != null ? anim.clip.name : null;
		AnimationState state = clipName != null ? anim[clipName] : null;
		bool sameClip = aa.mAnim == anim && aa.mClip == clipName;
		aa.mAnim = anim;
		aa.mClip = clipName;
		aa.mLength = state != null ? state.length : 0f;
		if (!sameClip) aa.mTime = 0f;
		// A finished clip starts over from its own end: forward from 0, reverse from its length.
		if (playDirection == Direction.Forward && aa.mTime >= aa.mLength) aa.mTime = 0f;
		if (playDirection == Direction.Reverse && aa.mTime <= 0f) aa.mTime = aa.mLength;
		aa.mDir = playDirection;
		aa.eventReceiver = null;
		aa.callWhenFinished = null;
		if (state != null)
		{
			anim.Play(clipName);
			state.speed = Mathf.Abs(state.speed) * (int)playDirection;
			state.time = aa.mTime;
		}
		aa.enabled = true;
		return aa;
	}

	public static ActiveAnimation Play(Animation anim, Direction playDirection)
	{
		return Play(anim, null, playDirection);
	}
}

// Stand-in for the Unity engine's legacy Animation/AnimationState/AnimationClip: clips have a length, no curves; states advance with Time.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public partial class AnimationClip : Object
	{
		public float length { get; set; }
		public WrapMode wrapMode;

		public AnimationClip() { }
		// For the host: a clip is a name and a length in seconds.
		public AnimationClip(string name, float length, WrapMode wrapMode = WrapMode.Default) { this.name = name; this.length = length; this.wrapMode = wrapMode; }
	}

	[Serializable]
	public partial class AnimationState
	{
		internal Animation m_Owner;
		internal bool m_Enabled;
		public AnimationClip clip;
		public string name;
		public float speed = 1f;
		public float time;
		public float weight;
		public int layer;
		public WrapMode wrapMode;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; if (value && weight == 0f) weight = 1f; } }
		public float length { get { return clip != null ? clip.length : 0f; } }
		public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }

		internal WrapMode EffectiveWrap
		{
			get
			{
				WrapMode w = wrapMode;
				if (w == WrapMode.Default && m_Owner != null) w = m_Owner.wrapMode;
				if (w == WrapMode.Default && clip != null) w = clip.wrapMode;
				return w == WrapMode.Default ? WrapMode.Once : w;
			}
		}

		internal void Advance(float dt)
		{
			time += dt * speed;
			WrapMode w = EffectiveWrap;
			if (w == WrapMode.ClampForever) time = Mathf.Clamp(time, 0f, length);
			else if (w == WrapMode.Once && ((speed >= 0f && time >= length) || (speed < 0f && time <= 0f)))
			{
				m_Enabled = false;
				time = 0f;
			}
		}
	}

	public partial class Animation : Behaviour, IEnumerable
	{
		internal List<AnimationState> m_States = new List<AnimationState>();
		public AnimationClip clip;
		public WrapMode wrapMode;

		static Animation() { Engine.PreUpdate += AdvanceAll; }

		static void AdvanceAll(float dt)
		{
			foreach (Animation a in (Animation[])FindObjectsOfType(typeof(Animation)))
			{
				if (!a.enabled) continue;
				foreach (AnimationState s in a.m_States.ToArray())
					if (s.m_Enabled) s.Advance(dt);
			}
		}

		public AnimationState this[string name]
		{
			get
			{
				foreach (AnimationState s in m_States) if (s.name == name) return s;
				return null;
			}
		}

		public bool isPlaying
		{
			get { foreach (AnimationState s in m_States) if (s.m_Enabled) return true; return false; }
		}

		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.m_Enabled; }
		public int GetClipCount() { return m_States.Count; }

		public void AddClip(AnimationClip clip, string newName)
		{
			if (clip == null) return;
			RemoveClip(newName);
			AnimationState s = new AnimationState();
			s.m_Owner = this;
			s.clip = clip;
			s.name = newName;
			m_States.Add(s);
			if (this.clip == null) this.clip = clip;
		}
		// For the host: adds a clip under its own name.
		public void AddClip(AnimationClip clip) { if (clip != null) AddClip(clip, clip.name); }
		public void RemoveClip(string name) { m_States.RemoveAll(s => s.name == name); }

		public bool Play() { return Play(PlayMode.StopSameLayer); }
		public bool Play(PlayMode mode) { return clip != null && Play(DefaultName(), mode); }
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
		public bool Play(string animation, PlayMode mode)
		{
			AnimationState s = this[animation];
			if (s == null) { Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
			foreach (AnimationState o in m_States)
				if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) { o.m_Enabled = false; o.time = 0f; }
			s.enabled = true;
			s.weight = 1f;
			return true;
		}

		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }

		public void Stop() { foreach (AnimationState s in m_States) { s.m_Enabled = false; s.time = 0f; } }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.m_Enabled = false; s.time = 0f; } }
		public void Rewind() { foreach (AnimationState s in m_States) s.time = 0f; }
		public void Rewind(string name) { AnimationState s = this[name]; if (s != null) s.time = 0f; }
		// No curves here: sampling applies nothing.
		public void Sample() { }

		string DefaultName()
		{
			foreach (AnimationState s in m_States) if (s.clip == clip) return s.name;
			AddClip(clip, clip.name);
			return clip.name;
		}

		public IEnumerator GetEnumerator() { return m_States.ToArray().GetEnumerator(); }
	}
}

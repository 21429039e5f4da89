// Stand-in for the Unity engine's legacy Animation/AnimationState/AnimationClip: clips have a length, no curves; states advance with Time.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// Any mode but Loop plays a clip once.
	public enum WrapMode { Default = 0, Loop = 2 }

	public partial class AnimationClip : Object
	{
		public float length { get; set; }

		// For the host: a clip is a name and a length in seconds.
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
	}

	[Serializable]
	public partial class AnimationState
	{
		public AnimationClip clip;
		public string name;
		public bool enabled;
		public float speed = 1f;
		public float time;
		public WrapMode wrapMode;

		public float length { get { return clip != null ? clip.length : 0f; } }
		public float normalizedTime { get { return length > 0f ? time / length : 0f; } }

		internal void Advance(float dt)
		{
			time += dt * speed;
			if (wrapMode != WrapMode.Loop && ((speed >= 0f && time >= length) || (speed < 0f && time <= 0f)))
			{
				enabled = false;
				time = 0f;
			}
		}
	}

	public partial class Animation : Behaviour
	{
		internal List<AnimationState> m_States = new List<AnimationState>();
		public AnimationClip clip;

		static Animation() { Engine.PreUpdate += AdvanceAll; }

		static void AdvanceAll(float dt)
		{
			foreach (Animation a in (Animation[])FindObjectsOfType(typeof(Animation)))
			{
				if (!a.enabled) continue;
				foreach (AnimationState s in a.m_States.ToArray())
					if (s.enabled) s.Advance(dt);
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
			get { foreach (AnimationState s in m_States) if (s.enabled) return true; return false; }
		}

		public int GetClipCount() { return m_States.Count; }

		// For the host: adds a clip under its own name (replacing a state of that name).
		public void AddClip(AnimationClip clip)
		{
			if (clip == null) return;
			m_States.RemoveAll(s => s.name == clip.name);
			AnimationState state = new AnimationState();
			state.clip = clip;
			state.name = clip.name;
			m_States.Add(state);
			if (this.clip == null) this.clip = clip;
		}

		public bool Play() { return clip != null && Play(DefaultName()); }
		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (s == null) { Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
			foreach (AnimationState o in m_States)
				if (o != s) { o.enabled = false; o.time = 0f; }
			s.enabled = true;
			return true;
		}

		public void Stop() { foreach (AnimationState s in m_States) { s.enabled = false; s.time = 0f; } }

		string DefaultName()
		{
			foreach (AnimationState s in m_States) if (s.clip == clip) return s.name;
			AddClip(clip);
			return clip.name;
		}
	}
}

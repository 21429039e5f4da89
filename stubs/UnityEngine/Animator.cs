// Stand-in for the Unity engine's Animator (Mecanim): parameters and state info, run over a small controller the host builds in code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// For the host: one state of a controller. A true bool (or a set trigger) named `parameter`
	// (by default the state's name) moves to it from any state (or only from those in `from`).
	// With `returnTo`, the state goes back there after `length` seconds, or, with
	// `returnWhenFalse`, as soon as its parameter is false.
	public partial class AnimatorControllerState
	{
		public string name;
		public float length = 1f;
		public string returnTo;
		public bool returnWhenFalse;
		public string parameter;
		public string[] from;

		public string Parameter { get { return string.IsNullOrEmpty(parameter) ? name : parameter; } }
	}

	// For the host: the controller asset. The first state added is the entry state unless set. A transition
	// shows as the next state for transitionDuration seconds, and for one frame at least.
	public partial class RuntimeAnimatorController : Object
	{
		public string layerName = "Base Layer";
		public string entryState;
		public float transitionDuration;
		public List<AnimatorControllerState> states = new List<AnimatorControllerState>();

		public AnimatorControllerState AddState(string name, float length = 1f, string returnTo = null)
		{
			AnimatorControllerState s = new AnimatorControllerState();
			s.name = name;
			s.length = length;
			s.returnTo = returnTo;
			states.Add(s);
			if (entryState == null) entryState = name;
			return s;
		}

		public AnimatorControllerState GetState(string name)
		{
			foreach (AnimatorControllerState s in states) if (s.name == name) return s;
			return null;
		}
	}

	public partial struct AnimatorStateInfo
	{
		internal int m_Name, m_ShortName;
		internal float m_Time, m_Length;
		internal bool m_Loop;

		public int nameHash { get { return m_Name; } }
		public float normalizedTime { get { return m_Time; } }
		public float length { get { return m_Length; } }
		public bool loop { get { return m_Loop; } }
		public bool IsName(string name) { int h = Animator.StringToHash(name); return m_Name != 0 && (h == m_Name || h == m_ShortName); }
	}

	public partial class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;
		public float speed = 1f;

		// Run-time state; readonly fields are not copied by Instantiate, so a copy starts fresh.
		readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		readonly Dictionary<string, int> m_Ints = new Dictionary<string, int>();
		readonly Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
		readonly HashSet<string> m_Triggers = new HashSet<string>();
		readonly Run m_Run = new Run();

		class Run
		{
			public RuntimeAnimatorController ctrl;
			public AnimatorControllerState cur, next;
			public float curTime, nextTime, transTime, transLength;
		}

		static Animator() { Engine.PreUpdate += AdvanceAll; }

		static void AdvanceAll(float dt)
		{
			foreach (Animator a in (Animator[])FindObjectsOfType(typeof(Animator)))
				if (a.enabled) a.Step(dt * a.speed);
		}

		public static int StringToHash(string name)
		{
			uint crc = 0xFFFFFFFFu;
			foreach (char ch in name ?? "")
			{
				crc ^= (byte)ch;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
			}
			return (int)~crc;
		}

		public string GetLayerName(int layerIndex) { return runtimeAnimatorController != null ? runtimeAnimatorController.layerName : "Base Layer"; }

		public bool GetBool(string name) { bool v; return m_Bools.TryGetValue(name, out v) && v; }
		public float GetFloat(string name) { float v; return m_Floats.TryGetValue(name, out v) ? v : 0f; }
		public int GetInteger(string name) { int v; return m_Ints.TryGetValue(name, out v) ? v : 0; }
		public void SetBool(string name, bool value) { m_Bools[name] = value; }
		public void SetFloat(string name, float value) { m_Floats[name] = value; }
		public void SetFloat(string name, float value, float dampTime, float deltaTime) { m_Floats[name] = value; }
		public void SetInteger(string name, int value) { m_Ints[name] = value; }
		public void SetTrigger(string name) { m_Triggers.Add(name); }
		public void ResetTrigger(string name) { m_Triggers.Remove(name); }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			Ready();
			return Info(m_Run.cur, m_Run.curTime);
		}

		public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex)
		{
			Ready();
			return Info(m_Run.next, m_Run.nextTime);
		}

		public void Play(string stateName) { Play(stateName, -1, 0f); }
		public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }
		public void Play(string stateName, int layer, float normalizedTime)
		{
			AnimatorControllerState s = Find(stateName);
			if (s == null) { Debug.LogWarning("Animator.Play: state " + stateName + " could not be found"); return; }
			m_Run.cur = s;
			m_Run.curTime = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime * s.length;
			m_Run.next = null;
		}

		public void CrossFade(string stateName, float transitionDuration) { CrossFade(stateName, transitionDuration, -1, 0f); }
		public void CrossFade(string stateName, float transitionDuration, int layer) { CrossFade(stateName, transitionDuration, layer, 0f); }
		public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime)
		{
			AnimatorControllerState s = Find(stateName);
			if (s == null) { Debug.LogWarning("Animator.CrossFade: state " + stateName + " could not be found"); return; }
			Begin(s, transitionDuration);
			m_Run.nextTime = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime * s.length;
		}

		AnimatorStateInfo Info(AnimatorControllerState s, float time)
		{
			AnimatorStateInfo i = new AnimatorStateInfo();
			if (s == null) return i;
			string layer = GetLayerName(0);
			i.m_Name = StringToHash(layer + "." + s.name);
			i.m_ShortName = StringToHash(s.name);
			i.m_Length = s.length;
			i.m_Time = s.length > 0f ? time / s.length : 0f;
			i.m_Loop = s.returnTo == null;
			return i;
		}

		AnimatorControllerState Find(string stateName)
		{
			Ready();
			if (m_Run.ctrl == null || stateName == null) return null;
			string layerPrefix = GetLayerName(0) + ".";
			if (stateName.StartsWith(layerPrefix)) stateName = stateName.Substring(layerPrefix.Length);
			return m_Run.ctrl.GetState(stateName);
		}

		// Enters the controller's entry state the first time the Animator is looked at, and again
		// when the host swaps the controller.
		void Ready()
		{
			if (m_Run.ctrl == runtimeAnimatorController) return;
			m_Run.ctrl = runtimeAnimatorController;
			m_Run.cur = m_Run.ctrl != null ? (m_Run.ctrl.GetState(m_Run.ctrl.entryState) ?? (m_Run.ctrl.states.Count > 0 ? m_Run.ctrl.states[0] : null)) : null;
			m_Run.next = null;
			m_Run.curTime = 0f;
		}

		bool Holds(string parameter)
		{
			return GetBool(parameter) || m_Triggers.Contains(parameter);
		}

		void Begin(AnimatorControllerState s, float duration)
		{
			m_Triggers.Remove(s.Parameter);
			m_Run.next = s;
			m_Run.nextTime = 0f;
			m_Run.transTime = 0f;
			m_Run.transLength = duration;
		}

		void Step(float dt)
		{
			Ready();
			RuntimeAnimatorController c = m_Run.ctrl;
			if (c == null || m_Run.cur == null) return;
			m_Run.curTime += dt;
			if (m_Run.next != null)
			{
				m_Run.nextTime += dt;
				m_Run.transTime += dt;
				if (m_Run.transTime >= m_Run.transLength)
				{
					m_Run.cur = m_Run.next;
					m_Run.curTime = m_Run.nextTime;
					m_Run.next = null;
				}
				return;
			}
			AnimatorControllerState cur = m_Run.cur;
			foreach (AnimatorControllerState s in c.states)
			{
				if (s == cur || !Holds(s.Parameter)) continue;
				if (s.from != null && Array.IndexOf(s.from, cur.name) < 0) continue;
				Begin(s, c.transitionDuration);
				return;
			}
			if (cur.returnTo == null) return;
			bool leave = cur.returnWhenFalse ? !Holds(cur.Parameter) : m_Run.curTime >= cur.length;
			AnimatorControllerState back = c.GetState(cur.returnTo);
			if (leave && back != null && back != cur) Begin(back, c.transitionDuration);
		}
	}
}

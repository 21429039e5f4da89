// Stand-in for the Unity engine's Animator (Mecanim): parameters and state info, run over a small controller the host builds in code.
using System.Collections.Generic;

namespace UnityEngine
{
	// For the host: one state of a controller. A true bool named `parameter` (by default the
	// state's name) moves to it from any state. With `returnTo`, the state goes back there after
	// `length` seconds, or, with `returnWhenFalse`, as soon as its parameter is false.
	public partial class AnimatorControllerState
	{
		public string name;
		public float length = 1f;
		public string returnTo;
		public bool returnWhenFalse;
		public string parameter;

		public string Parameter { get { return string.IsNullOrEmpty(parameter) ? name : parameter; } }
	}

	// For the host: the controller asset, one layer ("Base Layer"). The first state added is the
	// entry state. A transition shows as the next state for one frame, then that state is current.
	public partial class RuntimeAnimatorController : Object
	{
		public List<AnimatorControllerState> states = new List<AnimatorControllerState>();

		public AnimatorControllerState AddState(string name, float length = 1f, string returnTo = null)
		{
			AnimatorControllerState s = new AnimatorControllerState();
			s.name = name;
			s.length = length;
			s.returnTo = returnTo;
			states.Add(s);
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
		internal int m_Name;

		public int nameHash { get { return m_Name; } }
	}

	public partial class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;
		public float speed = 1f;

		// Run-time state; readonly fields are not copied by Instantiate, so a copy starts fresh.
		readonly Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		readonly Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
		readonly Run m_Run = new Run();

		class Run
		{
			public RuntimeAnimatorController ctrl;
			public AnimatorControllerState cur, next;
			public float curTime;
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

		public string GetLayerName(int layerIndex) { return "Base Layer"; }

		public float GetFloat(string name) { float v; return m_Floats.TryGetValue(name, out v) ? v : 0f; }
		public void SetBool(string name, bool value) { m_Bools[name] = value; }
		public void SetFloat(string name, float value) { m_Floats[name] = value; }
		// No controller here reads an int parameter.
		public void SetInteger(string name, int value) { }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			Ready();
			return Info(m_Run.cur);
		}

		public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex)
		{
			Ready();
			return Info(m_Run.next);
		}

		AnimatorStateInfo Info(AnimatorControllerState s)
		{
			AnimatorStateInfo i = new AnimatorStateInfo();
			if (s != null) i.m_Name = StringToHash(GetLayerName(0) + "." + s.name);
			return i;
		}

		// Enters the controller's entry state the first time the Animator is looked at, and again
		// when the host swaps the controller.
		void Ready()
		{
			if (m_Run.ctrl == runtimeAnimatorController) return;
			m_Run.ctrl = runtimeAnimatorController;
			m_Run.cur = m_Run.ctrl != null && m_Run.ctrl.states.Count > 0 ? m_Run.ctrl.states[0] : null;
			m_Run.next = null;
			m_Run.curTime = 0f;
		}

		bool Holds(string parameter) { bool v; return m_Bools.TryGetValue(parameter, out v) && v; }

		void Step(float dt)
		{
			Ready();
			RuntimeAnimatorController c = m_Run.ctrl;
			if (c == null || m_Run.cur == null) return;
			if (m_Run.next != null)
			{
				m_Run.cur = m_Run.next;
				m_Run.curTime = dt;
				m_Run.next = null;
				return;
			}
			m_Run.curTime += dt;
			AnimatorControllerState cur = m_Run.cur;
			foreach (AnimatorControllerState s in c.states)
			{
				if (s == cur || !Holds(s.Parameter)) continue;
				m_Run.next = s;
				return;
			}
			if (cur.returnTo == null) return;
			bool leave = cur.returnWhenFalse ? !Holds(cur.Parameter) : m_Run.curTime >= cur.length;
			AnimatorControllerState back = c.GetState(cur.returnTo);
			if (leave && back != null && back != cur) m_Run.next = back;
		}
	}
}

// Stand-in for the Unity engine's Component, Behaviour and MonoBehaviour: shortcuts to the
// GameObject, enabled state, coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Component : Object
	{
		internal GameObject m_GameObject;
		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject == null ? null : m_GameObject.transform; } }
		public override string name { get { return m_GameObject == null ? "" : m_GameObject.name; } set { if (m_GameObject != null) m_GameObject.name = value; } }
		public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }
		public bool CompareTag(string t) { return m_GameObject.CompareTag(t); }

		// Called when the component is attached to its GameObject (AddComponent or Instantiate).
		internal virtual void EngineInit() { }

		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }

		public void SendMessage(string methodName, SendMessageOptions options) { m_GameObject.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { m_GameObject.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName) { m_GameObject.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, object value) { m_GameObject.BroadcastMessage(methodName, value); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { m_GameObject.BroadcastMessage(methodName, options); }
	}

	public partial class Behaviour : Component
	{
		internal bool m_Enabled = true;
		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				Engine.EnabledChanged(this);
			}
		}
	}

	public partial class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken, m_Started;
		internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Coroutines.Start(this, routine); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			IEnumerator e = Messages.CallForEnumerator(this, methodName, value);
			return e == null ? null : Coroutines.Start(this, e);
		}

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time); }
	}

	public partial class YieldInstruction
	{
		// A yielded instruction holds its coroutine while this is true.
		internal virtual bool KeepWaiting { get { return false; } }
	}

	public sealed partial class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}
	public sealed partial class WaitForEndOfFrame : YieldInstruction { }

	public sealed partial class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal bool m_Done;
		internal float m_ResumeAt = -1f;
		internal object m_Waiting;
		internal int m_LastFrame = -1;
		internal override bool KeepWaiting { get { return !m_Done; } }
	}

	internal static class Coroutines
	{
		internal static readonly List<Coroutine> s_All = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (owner == null || !owner.gameObject.activeInHierarchy)
			{
				Debug.LogWarning("Coroutine couldn't be started because the game object '" + (owner == null ? "" : owner.name) + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { m_Owner = owner };
			c.m_Stack.Push(routine);
			owner.m_Coroutines.Add(c);
			s_All.Add(c);
			Step(c);
			return c;
		}

		internal static void Stop(Coroutine c)
		{
			c.m_Done = true;
			c.m_Stack.Clear();
			if (c.m_Owner != null) c.m_Owner.m_Coroutines.Remove(c);
			s_All.Remove(c);
		}

		// Runs the coroutine until its next yield.
		internal static void Step(Coroutine c)
		{
			c.m_LastFrame = Time.frameCount;
			c.m_Waiting = null;
			c.m_ResumeAt = -1f;
			while (c.m_Stack.Count > 0 && !c.m_Done)
			{
				IEnumerator top = c.m_Stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); more = false; c.m_Stack.Clear(); }
				if (!more) { if (c.m_Stack.Count > 0) c.m_Stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator) { c.m_Stack.Push((IEnumerator)y); continue; }
				// A WaitForEndOfFrame, whose KeepWaiting is false, resumes like a null yield on
				// the next frame's Tick, because Tick skips a coroutine already stepped this
				// frame; Unity resumes it at the end of the same frame.
				if (y is WaitForSeconds) c.m_ResumeAt = Time.time + ((WaitForSeconds)y).m_Seconds;
				else if (y is YieldInstruction) c.m_Waiting = y;
				return;
			}
			if (!c.m_Done) Stop(c);
		}

		// Called once a frame: resumes each coroutine whose wait is over.
		internal static void Tick()
		{
			foreach (Coroutine c in s_All.ToArray())
			{
				if (c.m_Done || c.m_LastFrame == Time.frameCount) continue;
				if (c.m_Owner == null || !c.m_Owner.gameObject.activeInHierarchy) { Stop(c); continue; }
				if (c.m_ResumeAt >= 0f && Time.time < c.m_ResumeAt) continue;
				YieldInstruction w = c.m_Waiting as YieldInstruction;
				if (w != null && w.KeepWaiting) continue;
				Step(c);
			}
		}
	}
}

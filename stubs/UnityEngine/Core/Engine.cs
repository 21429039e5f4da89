// The engine stand-in's driver (Unity's player loop): scenes registered by name and built in code,
// the frame loop on a simulated clock, script life cycle, Destroy, Invoke. The host calls it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static partial class Engine
	{
		/// <summary>
		/// Each frame moves the clock by exactly this step, unlike Unity, where a frame's length
		/// follows real elapsed time.
		/// </summary>
		public const float FrameTime = 1f / 30f;

		internal static bool s_MakingAssets;
		static bool s_Building;
		internal static readonly List<GameObject> s_Objects = new List<GameObject>();
		internal static event Action<float> PreUpdate;

		static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		internal static string s_LoadedLevel = "";
		static string s_PendingLevel;
		static readonly List<AsyncOperation> s_PendingOps = new List<AsyncOperation>();
		static readonly List<MonoBehaviour> s_PendingStart = new List<MonoBehaviour>();
		static readonly List<Object> s_DestroyQueue = new List<Object>();
		static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();

		class InvokeEntry { public MonoBehaviour owner; public string method; public float at; }

		// ---- host side ----
		public static void RegisterScene(string name, Action build) { s_Scenes[name] = build; }

		// Builds an asset (a prefab): its objects are outside every scene and never run.
		public static GameObject Prefab(string name, Action<GameObject> build)
		{
			bool was = s_MakingAssets;
			s_MakingAssets = true;
			try
			{
				GameObject go = new GameObject(name);
				if (build != null) build(go);
				return go;
			}
			finally { s_MakingAssets = was; }
		}

		public static void Start(string firstScene) { LoadNow(firstScene); }

		public static void Frame()
		{
			Time.s_FrameCount++;
			// realtimeSinceStartup grows by the fixed step, not by wall-clock time as in Unity,
			// and keeps growing while timeScale is 0.
			Time.s_Realtime += FrameTime;
			Time.s_DeltaTime = FrameTime * Time.timeScale;
			Time.s_Time += Time.s_DeltaTime;
			RunStarts();
			// FixedUpdate runs exactly once a frame, where Unity runs it zero or more times a
			// frame on its own fixed timestep.
			CallAll("FixedUpdate");
			// Animation and Animator states advance here, before Update, whereas Unity evaluates
			// animation after Update and before LateUpdate.
			if (PreUpdate != null) PreUpdate(Time.s_DeltaTime);
			CallAll("Update");
			RunInvokes();
			Coroutines.Tick();
			CallAll("LateUpdate");
			CallAll("OnGUI");
			foreach (Object o in s_DestroyQueue.ToArray()) DestroyNow(o);
			s_DestroyQueue.Clear();
			Input.EndFrame();
			if (s_PendingLevel != null)
			{
				string level = s_PendingLevel;
				s_PendingLevel = null;
				LoadNow(level);
			}
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
			for (int i = 0; i < frames; i++) Frame();
		}

		public static void Quit()
		{
			foreach (GameObject go in SceneObjects()) Messages.Send(go, "OnApplicationQuit", null);
			PlayerPrefs.Save();
		}

		public static void Write(string line) { Console.WriteLine(line); }

		// ---- scenes ----
		internal static void RequestLevel(string name, AsyncOperation op)
		{
			if (!s_Scenes.ContainsKey(name))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				if (op != null) op.m_Done = true;
				return;
			}
			s_PendingLevel = name;
			if (op != null) s_PendingOps.Add(op);
		}

		static void LoadNow(string name)
		{
			Action build;
			if (!s_Scenes.TryGetValue(name, out build)) { Debug.LogError("Level '" + name + "' couldn't be loaded."); return; }
			foreach (GameObject go in SceneObjects())
				if (go.transform.m_Parent == null && !go.m_DontDestroy) DestroyNow(go);
			s_LoadedLevel = name;
			Time.s_LevelLoadTime = Time.s_Time;
			s_Building = true;
			try { build(); }
			finally { s_Building = false; }
			foreach (GameObject go in SceneObjects())
				if (go && go.transform.m_Parent == null) Activate(go);
			foreach (GameObject go in SceneObjects())
				if (go.activeInHierarchy) Messages.Send(go, "OnLevelWasLoaded", null);
			foreach (AsyncOperation op in s_PendingOps) op.m_Done = true;
			s_PendingOps.Clear();
		}

		// ---- objects ----
		internal static List<GameObject> SceneObjects()
		{
			List<GameObject> l = new List<GameObject>(s_Objects.Count);
			foreach (GameObject go in s_Objects) if (!go.m_Destroyed) l.Add(go);
			return l;
		}

		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name, false);
				if (t != null && typeof(Component).IsAssignableFrom(t)) return t;
			}
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (Type t in types) if (t != null && t.Name == name && typeof(Component).IsAssignableFrom(t)) return t;
			}
			return null;
		}

		// A component was added: a script on an active object in a running scene wakes at once.
		internal static void Attached(Component c)
		{
			GameObject go = c.gameObject;
			if (go.m_IsAsset) return;
			if (s_Building) return;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && go.activeInHierarchy) Wake(mb);
		}

		// Wakes the scripts of a new tree (a built scene's roots, or an Instantiate copy).
		internal static void Activate(GameObject root)
		{
			if (root.m_IsAsset) return;
			if (s_Building) return;
			if (!root.activeInHierarchy) return;
			foreach (Component c in root.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.m_Awoken && c) Wake(mb);
			}
			foreach (Transform ch in root.transform.m_Children.ToArray())
				if (ch.gameObject.m_ActiveSelf) Activate(ch.gameObject);
		}

		static void Wake(MonoBehaviour mb)
		{
			if (mb.m_Awoken || !mb) return;
			mb.m_Awoken = true;
			Messages.Call(mb, "Awake", null);
			if (mb && mb.m_Enabled && mb.gameObject.activeInHierarchy)
			{
				Messages.Call(mb, "OnEnable", null);
				s_PendingStart.Add(mb);
			}
		}

		internal static void ChangeActive(GameObject go, bool value)
		{
			bool was = go.activeInHierarchy;
			go.m_ActiveSelf = value;
			if (go.m_IsAsset || s_Building) return;
			HierarchyActiveChanged(go, was);
		}

		internal static void HierarchyActiveChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (was == now || go.m_IsAsset) return;
			if (now) EnableTree(go);
			else DisableTree(go);
		}

		static void EnableTree(GameObject go)
		{
			if (!go.m_ActiveSelf) return;
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || !mb) continue;
				if (!mb.m_Awoken) Wake(mb);
				else if (mb.m_Enabled) { Messages.Call(mb, "OnEnable", null); if (!mb.m_Started) s_PendingStart.Add(mb); }
			}
			foreach (Transform ch in go.transform.m_Children.ToArray()) EnableTree(ch.gameObject);
		}

		static void DisableTree(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || !mb) continue;
				foreach (Coroutine co in mb.m_Coroutines.ToArray()) Coroutines.Stop(co);
				if (mb.m_Awoken && mb.m_Enabled) Messages.Call(mb, "OnDisable", null);
			}
			foreach (Transform ch in go.transform.m_Children.ToArray())
				if (ch.gameObject.m_ActiveSelf) DisableTree(ch.gameObject);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || s_Building || b.gameObject.m_IsAsset || !b.gameObject.activeInHierarchy || !mb.m_Awoken) return;
			if (b.m_Enabled) { Messages.Call(mb, "OnEnable", null); if (!mb.m_Started) s_PendingStart.Add(mb); }
			else Messages.Call(mb, "OnDisable", null);
		}

		static void RunStarts()
		{
			while (s_PendingStart.Count > 0)
			{
				MonoBehaviour[] batch = s_PendingStart.ToArray();
				s_PendingStart.Clear();
				foreach (MonoBehaviour mb in batch)
				{
					if (!mb || mb.m_Started || !mb.m_Enabled || !mb.gameObject.activeInHierarchy) continue;
					mb.m_Started = true;
					Messages.Call(mb, "Start", null);
				}
			}
		}

		static void CallAll(string method)
		{
			foreach (GameObject go in SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || !mb.m_Started || !mb.m_Enabled || !mb || !Messages.Has(mb.GetType(), method)) continue;
					if (!go.activeInHierarchy) break;
					Messages.Call(mb, method, null);
				}
			}
		}

		// ---- destroy ----
		internal static void ScheduleDestroy(Object obj)
		{
			if (!s_DestroyQueue.Contains(obj)) s_DestroyQueue.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				bool active = go.activeInHierarchy;
				if (active && !go.m_IsAsset) DisableTree(go);
				DestroyTree(go);
				go.transform.SetParentRaw(null);
				return;
			}
			Component c = obj as Component;
			if (c != null)
			{
				if (c is Transform) { DestroyNow(c.gameObject); return; }
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.m_Awoken)
				{
					foreach (Coroutine co in mb.m_Coroutines.ToArray()) Coroutines.Stop(co);
					if (mb.m_Enabled && mb.gameObject.activeInHierarchy) Messages.Call(mb, "OnDisable", null);
					Messages.Call(mb, "OnDestroy", null);
				}
				c.gameObject.m_Components.Remove(c);
				c.m_Destroyed = true;
				return;
			}
			obj.m_Destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Transform ch in go.transform.m_Children.ToArray()) DestroyTree(ch.gameObject);
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.m_Awoken && !go.m_IsAsset) Messages.Call(mb, "OnDestroy", null);
			}
			foreach (Component c in go.m_Components) c.m_Destroyed = true;
			go.m_Destroyed = true;
			s_Objects.Remove(go);
			s_Invokes.RemoveAll(i => i.owner.gameObject == go);
		}

		// ---- Invoke ----
		internal static void AddInvoke(MonoBehaviour mb, string method, float time)
		{
			s_Invokes.Add(new InvokeEntry { owner = mb, method = method, at = Time.s_Time + time });
		}
		static void RunInvokes()
		{
			foreach (InvokeEntry e in s_Invokes.ToArray())
			{
				if (!s_Invokes.Contains(e) || e.at > Time.s_Time) continue;
				s_Invokes.Remove(e);
				if (e.owner && e.owner.gameObject.activeInHierarchy) Messages.Call(e.owner, e.method, null);
			}
		}
	}
}

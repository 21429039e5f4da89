// Stand-in for the Unity engine's Object: identity, Unity's null semantics for destroyed objects,
// Instantiate (deep copy of a GameObject tree with in-tree references remapped), Destroy, Find*.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public partial class Object
	{
		internal static int s_NextId;
		internal int m_InstanceId = ++s_NextId;
		internal bool m_Destroyed;
		string m_Name = "";

		public virtual string name { get { return m_Name; } set { m_Name = value; } }
		public int GetInstanceID() { return m_InstanceId; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.m_Destroyed, bn = (object)b == null || b.m_Destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return (object)o != null && !o.m_Destroyed; }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : (o == null && m_Destroyed); }
		public override int GetHashCode() { return m_InstanceId; }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { if (obj != null) Engine.ScheduleDestroy(obj); }
		public static void DestroyObject(Object obj) { Destroy(obj); }
		public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go == null && target is Component) go = ((Component)target).gameObject;
			// A non-root target marks its root here, so the whole tree is kept. Unity applies
			// DontDestroyOnLoad only to root objects and components on them, and only warns for
			// others.
			if (go != null) go.transform.root.gameObject.m_DontDestroy = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsAssignableFrom(typeof(GameObject))) { found.Add(go); continue; }
				foreach (Component c in go.m_Components)
					if (type.IsInstanceOfType(c) && c) found.Add(c);
			}
			Array arr = Array.CreateInstance(type.IsSubclassOf(typeof(Object)) || type == typeof(Object) ? type : typeof(Object), found.Count);
			for (int i = 0; i < found.Count; i++) arr.SetValue(found[i], i);
			return (Object[])arr;
		}
		public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }

		public static Object Instantiate(Object original) { return Clone.Make(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone.Make(original, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Clone.Make(original, null, null); }
	}

	// Copies objects the way Unity's Instantiate does: a GameObject with its whole tree; fields that
	// point into the tree are pointed at the copy; scripts keep only their serialized fields.
	internal static class Clone
	{
		internal static Object Make(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcRoot = original as GameObject;
			if (srcRoot == null && original is Component) srcRoot = ((Component)original).gameObject;
			if (srcRoot == null)
			{
				Object copy = (Object)CopyPlain(original);
				copy.m_InstanceId = ++Object.s_NextId;
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<GameObject> made = new List<GameObject>();
			GameObject root = CopyTree(srcRoot.transform, null, map, made);
			root.name = srcRoot.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> kv in map)
				if (kv.Key is Component && !(kv.Key is Transform)) CopyFields(kv.Key, kv.Value, map, !(kv.Key is MonoBehaviour));
			foreach (GameObject go in made)
				foreach (Component c in go.m_Components) c.EngineInit();
			if (position.HasValue) root.transform.position = position.Value;
			if (rotation.HasValue) root.transform.rotation = rotation.Value;
			Engine.Activate(root);
			Object result;
			return map.TryGetValue(original, out result) ? result : root;
		}

		static GameObject CopyTree(Transform src, Transform parent, Dictionary<Object, Object> map, List<GameObject> made)
		{
			GameObject s = src.gameObject;
			GameObject d = new GameObject(s.name, true);
			made.Add(d);
			d.m_ActiveSelf = s.m_ActiveSelf;
			d.m_Tag = s.m_Tag;
			d.layer = s.layer;
			map[s] = d;
			map[src] = d.transform;
			d.transform.SetParentRaw(parent);
			d.transform.m_LocalPosition = src.m_LocalPosition;
			d.transform.m_LocalRotation = src.m_LocalRotation;
			d.transform.m_LocalScale = src.m_LocalScale;
			foreach (Component c in s.m_Components)
			{
				if (c is Transform || !c) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.m_GameObject = d;
				if (c is Behaviour) ((Behaviour)n).m_Enabled = ((Behaviour)c).m_Enabled;
				d.m_Components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in src.m_Children.ToArray())
				CopyTree(child, d.transform, map, made);
			return d;
		}

		internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map, bool all)
		{
			for (Type t = src.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				if (t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)) continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly) continue;
					if (!all && !IsSerialized(f)) continue;
					object v = f.GetValue(src);
					bool ok;
					object c = CopyValue(v, map, all, 0, out ok);
					if (ok) f.SetValue(dst, c);
				}
			}
		}

		static bool IsSerialized(FieldInfo f)
		{
			if (f.IsNotSerialized || f.IsStatic) return false;
			if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) return false;
			return IsSerializableType(f.FieldType);
		}

		static bool IsSerializableType(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			// This recursion and the List check below accept nested containers such as int[][] or
			// List<int[]>. Unity's serializer does not serialize arrays or lists whose elements
			// are themselves arrays or lists.
			if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsGenericType) return false;
			// Any struct counts as serializable here; Unity serializes a custom struct only when
			// it is marked [Serializable].
			return t.IsValueType || t.IsSerializable;
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, bool all, int depth, out bool ok)
		{
			ok = true;
			// A null field stays null in the copy. For a field of a [Serializable] class type,
			// Unity's serializer instead gives the clone a new default instance.
			if (v == null) return null;
			Type t = v.GetType();
			if (v is Object)
			{
				Object mapped;
				return map.TryGetValue((Object)v, out mapped) ? mapped : v;
			}
			if (t.IsPrimitive || t.IsEnum || v is string) return v;
			if (depth > 8) { ok = all; return all ? v : null; }
			if (t.IsArray && t.GetArrayRank() == 1)
			{
				Array a = (Array)v;
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) { bool eok; n.SetValue(CopyValue(a.GetValue(i), map, all, depth + 1, out eok), i); }
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList a = (IList)v;
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object e in a) { bool eok; n.Add(CopyValue(e, map, all, depth + 1, out eok)); }
				return n;
			}
			if (t.IsValueType)
			{
				object boxed = v;
				if (!t.IsPrimitive && HasReferences(t)) { object n = CopyPlain(v); CopyFields(v, n, map, all); return n; }
				return boxed;
			}
			if (!typeof(Delegate).IsAssignableFrom(t) && t.IsSerializable && !t.IsGenericType)
			{
				object n = CopyPlain(v);
				CopyFieldsDeep(v, n, map, all, depth + 1);
				return n;
			}
			ok = all;
			return v;
		}

		static void CopyFieldsDeep(object src, object dst, Dictionary<Object, Object> map, bool all, int depth)
		{
			for (Type t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool ok;
					object c = CopyValue(f.GetValue(src), map, all, depth, out ok);
					if (ok) f.SetValue(dst, c);
				}
		}

		static bool HasReferences(Type t)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.FieldType.IsPrimitive && !f.FieldType.IsEnum) return true;
			return false;
		}
		static object CopyPlain(object v) { return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null); }
	}
}

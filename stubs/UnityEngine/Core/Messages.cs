// Stand-in for the Unity engine's message dispatch: finds a script's method by name through
// reflection (private and base-class ones too, the most derived first) and calls it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo[]> s_Cache = new Dictionary<(Type, string), MethodInfo[]>();
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		// The overloads of the most derived class that declares the method.
		internal static MethodInfo[] Find(Type type, string name)
		{
			MethodInfo[] found;
			if (s_Cache.TryGetValue((type, name), out found)) return found;
			found = new MethodInfo[0];
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				List<MethodInfo> l = new List<MethodInfo>();
				foreach (MethodInfo m in t.GetMethods(Flags))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) l.Add(m);
				if (l.Count > 0) { found = l.ToArray(); break; }
			}
			s_Cache[(type, name)] = found;
			return found;
		}

		internal static bool Has(Type type, string name) { return Find(type, name).Length > 0; }

		static MethodInfo Pick(MethodInfo[] ms, object value)
		{
			MethodInfo zero = null, one = null;
			foreach (MethodInfo m in ms)
			{
				ParameterInfo[] p = m.GetParameters();
				if (p.Length == 0) zero = m;
				else if (value == null ? !p[0].ParameterType.IsValueType || one == null : p[0].ParameterType.IsInstanceOfType(value)) one = m;
			}
			if (value != null) return one ?? zero;
			return zero ?? one;
		}

		// Calls the method on the component; a method returning IEnumerator starts as a coroutine.
		internal static bool Call(Component c, string name, object value)
		{
			MethodInfo m = Pick(Find(c.GetType(), name), value);
			if (m == null) return false;
			object result = Invoke(c, m, value);
			IEnumerator e = result as IEnumerator;
			if (e != null && c is MonoBehaviour) Coroutines.Start((MonoBehaviour)c, e);
			return true;
		}

		internal static IEnumerator CallForEnumerator(MonoBehaviour c, string name, object value)
		{
			MethodInfo m = Pick(Find(c.GetType(), name), value);
			if (m == null) { Debug.LogError("Coroutine '" + name + "' couldn't be started! (" + c.GetType().Name + ")"); return null; }
			return Invoke(c, m, value) as IEnumerator;
		}

		static object Invoke(Component c, MethodInfo m, object value)
		{
			ParameterInfo[] p = m.GetParameters();
			object[] args = null;
			if (p.Length == 1)
			{
				object v = value;
				if (v == null && p[0].ParameterType.IsValueType) v = Activator.CreateInstance(p[0].ParameterType);
				else if (v != null && !p[0].ParameterType.IsInstanceOfType(v))
				{
					try { v = Convert.ChangeType(v, p[0].ParameterType); }
					catch (Exception) { Debug.LogError("Failed to call function " + m.Name + " of class " + c.GetType().Name); return null; }
				}
				args = new object[] { v };
			}
			try { return m.Invoke(c, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
		}

		// Sends to every script of the object that has the method.
		internal static bool Send(GameObject go, string name, object value)
		{
			bool got = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				if (!c || !(c is MonoBehaviour)) continue;
				got |= Call(c, name, value);
			}
			return got;
		}
	}
}

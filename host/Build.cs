// Small helpers the scene builders use to make objects in code (scene files are not written).
using System;
using UnityEngine;

namespace Host
{
	static class Build
	{
		public static GameObject Go(string name, GameObject parent = null, bool active = true)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.parent = parent.transform;
			if (!active) go.SetActive(false);
			return go;
		}

		public static T Add<T>(GameObject go, Action<T> set = null) where T : Component
		{
			T c = go.AddComponent<T>();
			if (set != null) set(c);
			return c;
		}

		// A child with a label.
		public static UILabel Label(GameObject parent, string name, string text = "")
		{
			return Add<UILabel>(Go(name, parent), l => l.text = text);
		}

		// A child with a label that UILocalize fills from a key (given here, or set by the game).
		public static UILocalize LocLabel(GameObject parent, string name, string key = null)
		{
			return Add<UILocalize>(Label(parent, name).gameObject, l => l.key = key);
		}

		// An Animation with clips of that length.
		public static Animation Clips(GameObject go, float seconds, params string[] clips)
		{
			return Add<Animation>(go, a => { foreach (string clip in clips) a.AddClip(new AnimationClip(clip, seconds)); });
		}

		// A clickable child (an enabled box collider) with a script.
		public static T Button<T>(GameObject parent, string name, Action<T> set = null) where T : Component
		{
			GameObject go = Go(name, parent);
			go.AddComponent<BoxCollider>();
			return Add(go, set);
		}
	}
}

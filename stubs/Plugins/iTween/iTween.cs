// Stand-in for the iTween tweening library (outside plug-in, not in the repository): each tween is a component on the tweened object that moves, turns, scales, colours or shakes it over time and then calls back.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInQuad, easeOutQuad, easeInOutQuad, easeInOutCubic, easeOutBack, easeOutExpo, linear }
	public enum LoopType { none, loop, pingPong, pingPongOnce }

	static readonly List<iTween> tweens = new List<iTween>();
	static GameObject cameraFade;

	string type, method, tweenName;
	Hashtable args;
	EaseType ease;
	LoopType loop;
	float time, delay, running, lastReal;
	bool started, done, paused, reverse, local, unscaled;
	Vector3 from, to, prev;
	Renderer[] renderers;
	Color[] fromColors, toColors;
	string colorName;

	// Keys are matched without regard to case ("easeType" and "easetype" are the same key).
	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			h[args[i].ToString().ToLowerInvariant()] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move", "to"); }
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, "move", "from"); }
	public static void MoveAdd(GameObject target, Hashtable args) { Launch(target, args, "move", "add"); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotate", "to"); }
	public static void RotateFrom(GameObject target, Hashtable args) { Launch(target, args, "rotate", "from"); }
	public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, args, "rotate", "add"); }
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, "rotate", "by"); }
	public static void ScaleAdd(GameObject target, Hashtable args) { Launch(target, args, "scale", "add"); }
	public static void ColorTo(GameObject target, Hashtable args) { Launch(target, args, "color", "to"); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, "shake", "position"); }
	public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, args, "shake", "rotation"); }

	// The camera fade is a full-screen black GUITexture whose alpha is the fade amount.
	public static GameObject CameraFadeAdd()
	{
		if (cameraFade == null)
		{
			cameraFade = new GameObject("iTween Camera Fade");
			cameraFade.AddComponent<GUITexture>().color = new Color(0f, 0f, 0f, 0f);
		}
		return cameraFade;
	}

	/// <summary>
	/// This stub creates the fade object when none exists; iTween's CameraFadeTo instead needs
	/// CameraFadeAdd to have been called first and logs an error otherwise.
	/// </summary>
	public static void CameraFadeTo(Hashtable args) { Launch(CameraFadeAdd(), args, "fade", "to"); }

	public static void Stop(GameObject target) { Kill(t => t.gameObject == target); }
	public static void StopByName(string name) { Kill(t => t.tweenName == name); }
	public static void StopByName(GameObject target, string name) { Kill(t => t.gameObject == target && t.tweenName == name); }
	public static void PauseByName(string name) { foreach (iTween t in Live()) if (t.tweenName == name) t.paused = true; }
	public static void ResumeByName(string name)
	{
		foreach (iTween t in Live()) if (t.tweenName == name) { t.paused = false; t.lastReal = Time.realtimeSinceStartup; }
	}

	static List<iTween> Live()
	{
		tweens.RemoveAll(t => t == null || t.done);
		return new List<iTween>(tweens);
	}

	static void Kill(Predicate<iTween> match)
	{
		foreach (iTween t in Live())
			if (match(t)) t.Finish();
	}

	static void Launch(GameObject target, Hashtable args, string type, string method)
	{
		if (target == null) return;
		iTween t = target.AddComponent<iTween>();
		t.type = type;
		t.method = method;
		t.args = args;
		t.tweenName = args["name"] as string;
		t.ease = Parse(args["easetype"], EaseType.easeOutExpo);
		t.loop = Parse(args["looptype"], LoopType.none);
		t.time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
		t.delay = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		t.local = args.Contains("islocal") && Convert.ToBoolean(args["islocal"]);
		t.unscaled = args.Contains("ignoretimescale") && Convert.ToBoolean(args["ignoretimescale"]);
		t.lastReal = Time.realtimeSinceStartup;
		tweens.Add(t);
	}

	static T Parse<T>(object value, T fallback) where T : struct
	{
		if (value is T) return (T)value;
		return value is string ? (T)Enum.Parse(typeof(T), (string)value, true) : fallback;
	}

	void Update()
	{
		if (done || paused) return;
		float now = Time.realtimeSinceStartup;
		float dt = unscaled ? now - lastReal : Time.deltaTime;
		lastReal = now;
		if (!started)
		{
			delay -= dt;
			if (delay > 0f) return;
			dt = -delay;
			Begin();
			if (done) return;
		}
		running += dt;
		float p = time > 0f ? Mathf.Clamp01(running / time) : 1f;
		Apply(reverse ? 1f - p : p);
		if (running >= time) LegEnd();
	}

	void OnDestroy() { done = true; }

	// Reads the start and end values once the delay is over; a running tween of the same kind on
	// the same object gives way to this one, unless it is the same tween (same arguments): then
	// this one is dropped, as iTween does.
	void Begin()
	{
		started = true;
		foreach (iTween t in Live())
			if (t != this && t.started && t.gameObject == gameObject && t.type == type)
			{
				if (t.method == method && Same(t.args, args)) { Finish(); return; }
				t.Finish();
			}

		Transform tr = transform;
		if (type == "move")
		{
			from = local ? tr.localPosition : tr.position;
			if (method == "add") { from = Vector3.zero; to = Given("amount", Vector3.zero); }
			else if (method == "to") to = Given("position", from);
			else { to = from; from = Given("position", from); }
		}
		else if (type == "rotate")
		{
			from = local ? tr.localEulerAngles : tr.eulerAngles;
			if (method == "by") { from = Vector3.zero; to = Given("amount", Vector3.zero) * 360f; }
			else if (method == "add") { from = Vector3.zero; to = Given("amount", Vector3.zero); }
			else if (method == "to") to = Given("rotation", from);
			else { to = from; from = Given("rotation", from); }
		}
		else if (type == "scale")
		{
			from = tr.localScale;
			to = from + Given("amount", Vector3.zero);
		}
		else if (type == "shake")
		{
			from = method == "position" ? (local ? tr.localPosition : tr.position) : (local ? tr.localEulerAngles : tr.eulerAngles);
			to = Given("amount", Vector3.zero);
		}
		else if (type == "fade")
		{
			from = new Vector3(GetComponent<GUITexture>().color.a, 0f, 0f);
			to = new Vector3(args.Contains("amount") ? Convert.ToSingle(args["amount"]) : 0f, 0f, 0f);
		}
		else
		{
			colorName = args.Contains("namedcolorvalue") ? args["namedcolorvalue"].ToString() : "_Color";
			renderers = GetComponentsInChildren<Renderer>();
			fromColors = new Color[renderers.Length];
			toColors = new Color[renderers.Length];
			for (int i = 0; i < renderers.Length; i++)
			{
				Color c = renderers[i].material.GetColor(colorName);
				fromColors[i] = c;
				// Only r, g and b are read here; iTween's ColorTo also takes a whole "color" and
				// an "a" for alpha, and this stub ignores both keys.
				if (args.Contains("r")) c.r = Convert.ToSingle(args["r"]);
				if (args.Contains("g")) c.g = Convert.ToSingle(args["g"]);
				if (args.Contains("b")) c.b = Convert.ToSingle(args["b"]);
				toColors[i] = c;
			}
		}
		float speed = args.Contains("speed") ? Convert.ToSingle(args["speed"]) : 0f;
		if (speed > 0f && (type == "move" || type == "rotate" || type == "scale")) time = (to - from).magnitude / speed;
		prev = from;
		if (method == "from") Apply(0f);
	}

	static bool Same(Hashtable a, Hashtable b)
	{
		if (a.Count != b.Count) return false;
		foreach (DictionaryEntry e in a)
			if (!b.Contains(e.Key) || !Equals(e.Value, b[e.Key])) return false;
		return true;
	}

	// A target given as a vector, or per axis with "x", "y", "z".
	Vector3 Given(string key, Vector3 current)
	{
		object v = args[key];
		if (v is Vector3) current = (Vector3)v;
		if (args.Contains("x")) current.x = Convert.ToSingle(args["x"]);
		if (args.Contains("y")) current.y = Convert.ToSingle(args["y"]);
		if (args.Contains("z")) current.z = Convert.ToSingle(args["z"]);
		return current;
	}

	void Apply(float p)
	{
		float e = Ease(ease, p);
		Transform tr = transform;
		if (type == "move" || type == "rotate")
		{
			Vector3 v = type == "rotate" && method != "by" && method != "add"
				? new Vector3(AngleLerp(from.x, to.x, e), AngleLerp(from.y, to.y, e), AngleLerp(from.z, to.z, e))
				: from + (to - from) * e;
			if (method == "add" || method == "by")
			{
				// Added moves and turns always go in the object's own space here; iTween's
				// MoveAdd, RotateAdd and RotateBy also read a "space" argument, which this stub
				// ignores.
				if (type == "move") tr.Translate(v - prev, Space.Self); else tr.Rotate(v - prev, Space.Self);
				prev = v;
			}
			else if (type == "move") { if (local) tr.localPosition = v; else tr.position = v; }
			else if (local) tr.localEulerAngles = v; else tr.eulerAngles = v;
		}
		else if (type == "scale") tr.localScale = from + (to - from) * e;
		else if (type == "shake")
		{
			Vector3 v = from;
			if (p < 1f)
				v += new Vector3(UnityEngine.Random.Range(-to.x, to.x), UnityEngine.Random.Range(-to.y, to.y), UnityEngine.Random.Range(-to.z, to.z)) * (1f - p);
			if (method == "position") { if (local) tr.localPosition = v; else tr.position = v; }
			else if (local) tr.localEulerAngles = v; else tr.eulerAngles = v;
		}
		else if (type == "fade")
		{
			GUITexture g = GetComponent<GUITexture>();
			Color c = g.color;
			c.a = Mathf.Lerp(from.x, to.x, e);
			g.color = c;
		}
		else
		{
			for (int i = 0; i < renderers.Length; i++)
				if (renderers[i] != null) renderers[i].material.SetColor(colorName, Color.Lerp(fromColors[i], toColors[i], e));
		}
	}

	// End of one leg: the callback is sent at the end of every leg except the outward leg of
	// pingPongOnce, which then comes back once and ends.
	void LegEnd()
	{
		running = 0f;
		if (loop == LoopType.pingPongOnce && !reverse) { reverse = true; return; }
		if (loop == LoopType.none || loop == LoopType.pingPongOnce) { Finish(); CallBack(); return; }
		CallBack();
		if (loop == LoopType.pingPong) reverse = !reverse;
		else { prev = from; Apply(0f); prev = from; }
	}

	void CallBack()
	{
		// Only the oncomplete callback is sent; iTween also sends onstart and onupdate callbacks,
		// which this stub never calls.
		string name = args["oncomplete"] as string;
		if (string.IsNullOrEmpty(name)) return;
		GameObject target = args.Contains("oncompletetarget") ? args["oncompletetarget"] as GameObject : gameObject;
		if (target == null) return;
		object param = args["oncompleteparams"];
		if (param != null) target.SendMessage(name, param, SendMessageOptions.DontRequireReceiver);
		else target.SendMessage(name, SendMessageOptions.DontRequireReceiver);
	}

	void Finish()
	{
		done = true;
		tweens.Remove(this);
		Destroy(this);
	}

	static float AngleLerp(float a, float b, float t)
	{
		return a + Mathf.DeltaAngle(a, b) * t;
	}

	static float Ease(EaseType ease, float t)
	{
		const float s = 1.70158f;
		switch (ease)
		{
			case EaseType.easeInQuad: return t * t;
			case EaseType.easeOutQuad: return t * (2f - t);
			case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
			case EaseType.easeInOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - 4f * Mathf.Pow(1f - t, 3f);
			case EaseType.easeOutBack: t -= 1f; return t * t * ((s + 1f) * t + s) + 1f;
			case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
			default: return t;
		}
	}
}

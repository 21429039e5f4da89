// Stand-in for the Unity engine's colliders: each frame, overlapping world boxes (one a trigger) send OnTriggerEnter/Exit to both objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Collider : Component
	{
		internal bool m_ColliderEnabled = true;
		public bool isTrigger;

		public bool enabled { get { return m_ColliderEnabled; } set { m_ColliderEnabled = value; } }

		// The collider's volume in its own space.
		internal virtual Bounds LocalBox { get { return new Bounds(Vector3.zero, Vector3.zero); } }

		// World-space box around the local box, through the transform (position, rotation, scale).
		public Bounds bounds
		{
			get
			{
				Bounds lb = LocalBox;
				Vector3 mn = lb.min, mx = lb.max;
				Bounds w = new Bounds(transform.TransformPoint(mn), Vector3.zero);
				for (int i = 1; i < 8; i++)
					w.Encapsulate(transform.TransformPoint(new Vector3((i & 1) != 0 ? mx.x : mn.x, (i & 2) != 0 ? mx.y : mn.y, (i & 4) != 0 ? mx.z : mn.z)));
				return w;
			}
		}

		// An upright capsule's box.
		internal static Bounds AxisBox(Vector3 center, float radius, float height)
		{
			// Always along the local y axis, unlike Unity's CapsuleCollider, whose direction can
			// be x, y or z.
			return new Bounds(center, new Vector3(radius * 2f, Math.Max(height, radius * 2f), radius * 2f));
		}

		static Collider() { Engine.PreUpdate += Triggers.Pass; }
	}

	public partial class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override Bounds LocalBox { get { return new Bounds(center, size); } }
	}

	public partial class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;
		internal override Bounds LocalBox { get { return AxisBox(center, radius, height); } }
	}

	public partial class CharacterController : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;
		internal override Bounds LocalBox { get { return AxisBox(center, radius, height); } }
	}

	public partial class Collision { }

	internal static class Triggers
	{
		struct Pair { public Collider a, b; }

		static HashSet<long> s_Touching = new HashSet<long>();
		static List<Pair> s_Pairs = new List<Pair>();

		static bool Live(Collider c)
		{
			return c != null && c.m_ColliderEnabled && c.gameObject != null && c.gameObject.activeInHierarchy;
		}

		static long Key(Collider a, Collider b)
		{
			long x = a.GetInstanceID(), y = b.GetInstanceID();
			return x < y ? (x << 32) | (uint)y : (y << 32) | (uint)x;
		}

		// Colliders under one root object move as one body, so they don't trigger each other.
		internal static void Pass(float dt)
		{
			List<Collider> live = new List<Collider>();
			foreach (Collider c in (Collider[])Object.FindObjectsOfType(typeof(Collider)))
				if (Live(c)) live.Add(c);
			int n = live.Count;
			Bounds[] box = new Bounds[n];
			Transform[] root = new Transform[n];
			for (int i = 0; i < n; i++) { box[i] = live[i].bounds; root[i] = live[i].transform.root; }
			int[] order = new int[n];
			for (int i = 0; i < n; i++) order[i] = i;
			Array.Sort(order, (x, y) => box[x].min.x.CompareTo(box[y].min.x));

			List<Pair> now = new List<Pair>();
			HashSet<long> keys = new HashSet<long>();
			for (int i = 0; i < n; i++)
			{
				int a = order[i];
				float maxX = box[a].max.x;
				for (int j = i + 1; j < n; j++)
				{
					int b = order[j];
					if (box[b].min.x > maxX) break;
					// Only the trigger flag is checked here; Unity also needs a Rigidbody or
					// CharacterController on one side.
					if (!live[a].isTrigger && !live[b].isTrigger) continue;
					if (ReferenceEquals(root[a], root[b])) continue;
					// World boxes are compared, so rotated colliders and capsules can touch at
					// corners where Unity's exact shapes would not.
					if (!box[a].Intersects(box[b])) continue;
					now.Add(new Pair { a = live[a], b = live[b] });
					keys.Add(Key(live[a], live[b]));
				}
			}

			List<Pair> enter = new List<Pair>(), exit = new List<Pair>();
			foreach (Pair p in now) if (!s_Touching.Contains(Key(p.a, p.b))) enter.Add(p);
			// A pair that ends because one side was disabled, deactivated or destroyed sends nothing.
			foreach (Pair p in s_Pairs) if (!keys.Contains(Key(p.a, p.b)) && Live(p.a) && Live(p.b)) exit.Add(p);
			s_Touching = keys;
			s_Pairs = now;

			// No OnTriggerStay is sent here, unlike Unity, which sends it each physics step while
			// a pair overlaps.
			foreach (Pair p in enter) Send("OnTriggerEnter", p);
			foreach (Pair p in exit) Send("OnTriggerExit", p);
		}

		static void Send(string message, Pair p)
		{
			if (Live(p.a) && p.b != null) p.a.gameObject.SendMessage(message, p.b, SendMessageOptions.DontRequireReceiver);
			if (Live(p.b) && p.a != null) p.b.gameObject.SendMessage(message, p.a, SendMessageOptions.DontRequireReceiver);
		}
	}
}

// Stand-in for the spline script (outside code, not in the repository): Catmull-Rom paths through control points, walked at constant speed by arc length; the curve itself is src/'s CRSpline.
using System;
using UnityEngine;

public static class Spline
{
	const int SamplesPerSegment = 16;

	// A path through the positions of its transforms (read anew on every use, as the track moves)
	// or through fixed points.
	public class Path
	{
		Transform[] transforms;
		Vector3[] points;
		Vector3[] cachedPoints, controls;
		float[] lengths;

		public static implicit operator Path(Transform[] transforms) { return new Path { transforms = transforms }; }
		public static implicit operator Path(Vector3[] points) { return new Path { points = points }; }

		public Vector3[] path
		{
			get
			{
				if (points != null) return points;
				if (transforms == null) return new Vector3[0];
				Vector3[] p = new Vector3[transforms.Length];
				for (int i = 0; i < p.Length; i++) p[i] = transforms[i].position;
				return p;
			}
		}

		// Control points for CRSpline (the ends extended by one mirrored point) and the cumulative
		// arc length at SamplesPerSegment steps per segment; rebuilt when the points move.
		internal float Prepare(out Vector3[] ctrl, out float[] table)
		{
			Vector3[] p = path;
			if (cachedPoints == null || !Same(p, cachedPoints))
			{
				cachedPoints = p;
				if (p.Length == 1) controls = new Vector3[] { p[0], p[0], p[0], p[0] };
				else
				{
					controls = new Vector3[p.Length + 2];
					Array.Copy(p, 0, controls, 1, p.Length);
					controls[0] = 2f * p[0] - p[1];
					controls[p.Length + 1] = 2f * p[p.Length - 1] - p[p.Length - 2];
				}
				int n = (controls.Length - 3) * SamplesPerSegment;
				lengths = new float[n + 1];
				Vector3 last = CRSpline.Interp(controls, 0f);
				for (int i = 1; i <= n; i++)
				{
					Vector3 q = CRSpline.Interp(controls, (float)i / n);
					lengths[i] = lengths[i - 1] + (q - last).magnitude;
					last = q;
				}
			}
			ctrl = controls;
			table = lengths;
			return lengths[lengths.Length - 1];
		}

		static bool Same(Vector3[] a, Vector3[] b)
		{
			if (a.Length != b.Length) return false;
			for (int i = 0; i < a.Length; i++) if (a[i] != b[i]) return false;
			return true;
		}
	}

	// The point at share t (0..1) of the path's length, t eased first.
	public static Vector3 InterpConstantSpeed(Path path, float t, EasingType ease, bool easeIn, bool easeOut)
	{
		if (path == null || path.path.Length == 0) return Vector3.zero;
		Vector3[] ctrl;
		float[] table;
		float total = path.Prepare(out ctrl, out table);
		return CRSpline.Interp(ctrl, ParamAt(table, total * Ease(Mathf.Clamp01(t), ease, easeOut)));
	}

	// Moves pathPosition (the share of the path walked, 0..1) on by speed units of length per
	// second and returns the point there, eased; the returned point moves at most maxStep units
	// per second away from currentPosition.
	public static Vector3 MoveOnPath(Path path, Vector3 currentPosition, ref float pathPosition, float speed, float maxStep, EasingType ease, bool easeIn, bool easeOut)
	{
		if (path == null || path.path.Length == 0) return currentPosition;
		Vector3[] ctrl;
		float[] table;
		float total = path.Prepare(out ctrl, out table);
		pathPosition = total > 0f ? Mathf.Clamp01(pathPosition + speed * Time.deltaTime / total) : 1f;
		Vector3 target = CRSpline.Interp(ctrl, ParamAt(table, total * Ease(pathPosition, ease, easeOut)));
		return Vector3.MoveTowards(currentPosition, target, maxStep * Time.deltaTime);
	}

	// Linear walk along the path at speed; rotation turns to face along the path.
	public static Vector3 MoveOnPath(Path path, Vector3 currentPosition, ref float pathPosition, ref Quaternion rotation, float speed)
	{
		if (path == null || path.path.Length == 0) return currentPosition;
		Vector3[] ctrl;
		float[] table;
		float total = path.Prepare(out ctrl, out table);
		pathPosition = total > 0f ? Mathf.Clamp01(pathPosition + speed * Time.deltaTime / total) : 1f;
		float u = ParamAt(table, total * pathPosition);
		Vector3 forward = CRSpline.Velocity(ctrl, u);
		if (forward.sqrMagnitude > 1e-8f) rotation = Quaternion.LookRotation(forward);
		return CRSpline.Interp(ctrl, u);
	}

	// Editor drawing only.
	public static void GizmoDraw(Vector3[] points, float t, Color color) { }

	// The curve parameter (0..1) at a given length along the sampled table.
	static float ParamAt(float[] table, float length)
	{
		int n = table.Length - 1;
		if (length <= 0f || n == 0) return 0f;
		if (length >= table[n]) return 1f;
		int i = Array.BinarySearch(table, length);
		if (i >= 0) return (float)i / n;
		i = ~i;
		float seg = table[i] - table[i - 1];
		return (i - 1 + (seg > 0f ? (length - table[i - 1]) / seg : 0f)) / n;
	}

	// The game eases only Linear (unchanged) and Quartic out.
	static float Ease(float t, EasingType ease, bool easeOut)
	{
		if (ease == EasingType.Linear || !easeOut) return t;
		return 1f - Mathf.Pow(1f - t, 4f);
	}
}

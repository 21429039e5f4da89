/// <summary>
/// Evaluates a Catmull-Rom spline through an array of control points, which needs at least four
/// points. Interp and Velocity split a global t in [0,1] evenly over pts.Length-3 sections, and
/// each section blends four consecutive points with a cubic that passes through its middle two.
/// InterpConstantSpeed instead picks the section by straight-line distances between points.
/// GizmoDraw draws the curve by sampling Interp. None of the methods keep state, so they can be
/// called in any order.
/// </summary>
public static class CRSpline
{
	public static UnityEngine.Vector3 Interp(UnityEngine.Vector3[] pts, float t)
	{
		int numSections = pts.Length - 3;
		// Clamping to numSections-1 keeps t=1 on the last section with localT=1 instead of
		// stepping past the array; e.g. with 6 points (3 sections), t=0.5 gives segment 1, localT
		// 0.5, points 1 to 4.
		int segment = UnityEngine.Mathf.Min(UnityEngine.Mathf.FloorToInt(t * numSections), numSections - 1);
		float localT = t * numSections - segment;
		UnityEngine.Vector3 _Point0 = pts[segment];
		UnityEngine.Vector3 _Point1 = pts[segment + 1];
		UnityEngine.Vector3 _Point2 = pts[segment + 2];
		UnityEngine.Vector3 _Point3 = pts[segment + 3];
		// At localT 0 this reduces to _Point1 and at localT 1 to _Point2, so the outer points only
		// shape the tangents.
		return 0.5f * ((-_Point0 + 3f * _Point1 - 3f * _Point2 + _Point3) * (localT * localT * localT) + (2f * _Point0 - 5f * _Point1 + 4f * _Point2 - _Point3) * (localT * localT) + (-_Point0 + _Point2) * localT + 2f * _Point1);
	}

	public static UnityEngine.Vector3 InterpConstantSpeed(UnityEngine.Vector3[] pts, float t)
	{
		int numSections = pts.Length - 3;
		float _TotalLength = 0f;
		// Chord lengths between consecutive points are used as the distance measure, not the
		// length along the curve.
		float[] segmentLengths = new float[pts.Length - 1];
		for (int i = 0; i < pts.Length - 1; i++)
		{
			float _Length = (pts[i + 1] - pts[i]).magnitude;
			segmentLengths[i] = _Length;
			_TotalLength += _Length;
		}
		int segment = 1;
		float _TotalLengthSoFar = 0f;
		double localT = 0.0;
		// Each pass rescales t into the current segment's share of the total length; a localT
		// outside [0,1] means t lies further on, so the running length and segment advance.
		// Example: chords 1, 2, 1 give total 4; segment 1 spans 0 to 0.5, so t=0.25 gives localT
		// 0.5.
		do
		{
			double _StartBoundary = _TotalLengthSoFar / _TotalLength;
			double _EndBoundary = (_TotalLengthSoFar + segmentLengths[segment]) / _TotalLength;
			localT = t - _StartBoundary;
			localT /= _EndBoundary - _StartBoundary;
			if (localT < 0.0 || localT > 1.0)
			{
				_TotalLengthSoFar += segmentLengths[segment];
				segment++;
				continue;
			}
			break;
		}
		while (segment < numSections + 1);
		// If no segment matched, the loop leaves segment at numSections+1; clamping keeps
		// pts[segment+2] inside the array. With 4 points and t=0.8 in the example above, segment
		// is clamped back to 1 and localT to 1, returning pts[2].
		segment = UnityEngine.Mathf.Min(segment, numSections);
		localT = UnityEngine.Mathf.Clamp01((float)localT);
		UnityEngine.Vector3 _Point0 = pts[segment - 1];
		UnityEngine.Vector3 _Point1 = pts[segment];
		UnityEngine.Vector3 _Point2 = pts[segment + 1];
		UnityEngine.Vector3 _Point3 = pts[segment + 2];
		return 0.5f * ((-_Point0 + 3f * _Point1 - 3f * _Point2 + _Point3) * (float)(localT * localT * localT) + (2f * _Point0 - 5f * _Point1 + 4f * _Point2 - _Point3) * (float)(localT * localT) + (-_Point0 + _Point2) * (float)localT + 2f * _Point1);
	}

	public static UnityEngine.Vector3 Velocity(UnityEngine.Vector3[] pts, float t)
	{
		int numSections = pts.Length - 3;
		int segment = UnityEngine.Mathf.Min(UnityEngine.Mathf.FloorToInt(t * numSections), numSections - 1);
		float localT = t * numSections - segment;
		UnityEngine.Vector3 _Point0 = pts[segment];
		UnityEngine.Vector3 _Point1 = pts[segment + 1];
		UnityEngine.Vector3 _Point2 = pts[segment + 2];
		UnityEngine.Vector3 _Point3 = pts[segment + 3];
		// Derivative of the Interp cubic with respect to localT, so its length is per unit of
		// section parameter, not per unit of global t.
		return 0.5f * ((-_Point0 + 3f * _Point1 - 3f * _Point2 + _Point3) * 3f * (localT * localT) + (2f * _Point0 - 5f * _Point1 + 4f * _Point2 - _Point3) * 2f * localT + (-_Point0 + _Point2));
	}

	public static void GizmoDraw(UnityEngine.Vector3[] pts, float t)
	{
		UnityEngine.Gizmos.color = UnityEngine.Color.white;
		UnityEngine.Vector3 lp = Interp(pts, 0f);
		// Twenty straight lines join 21 samples from t=0 to t=1.
		for (int i = 1; i <= 20; i++)
		{
			float t2 = i / 20f;
			UnityEngine.Vector3 pp = Interp(pts, t2);
			UnityEngine.Gizmos.DrawLine(pp, lp);
			lp = pp;
		}
	}
}

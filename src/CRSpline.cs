/// <summary>
/// Catmull-Rom curves over pts. The first and last points only shape the ends, so pts needs at
/// least 4 entries.
/// </summary>
public static class CRSpline
{
	public static UnityEngine.Vector3 Interp(UnityEngine.Vector3[] pts, float t)
	{
		int _PointsLength = pts.Length - 3;
		// t runs from 0 to 1 across pts.Length - 3 segments, and the Min keeps t = 1 on the last
		// segment at local value 1. Example: with 6 points, t = 0.5 gives 1.5, which is segment 1
		// at 0.5 using pts[1..4].
		int _Point = UnityEngine.Mathf.Min(UnityEngine.Mathf.FloorToInt(t * (float)_PointsLength), _PointsLength - 1);
		float _Clamp = t * (float)_PointsLength - (float)_Point;
		UnityEngine.Vector3 _Point0 = pts[_Point];
		UnityEngine.Vector3 _Point1 = pts[_Point + 1];
		UnityEngine.Vector3 _Point2 = pts[_Point + 2];
		UnityEngine.Vector3 _Point3 = pts[_Point + 3];
		return 0.5f * ((-_Point0 + 3f * _Point1 - 3f * _Point2 + _Point3) * (_Clamp * _Clamp * _Clamp) + (2f * _Point0 - 5f * _Point1 + 4f * _Point2 - _Point3) * (_Clamp * _Clamp) + (-_Point0 + _Point2) * _Clamp + 2f * _Point1);
	}

	/// <summary>
	/// Picks the segment by its share of straight-line length between points rather than by equal t
	/// steps.
	/// </summary>
	public static UnityEngine.Vector3 InterpConstantSpeed(UnityEngine.Vector3[] pts, float t)
	{
		int _PointsLength = pts.Length - 3;
		float _TotalLength = 0f;
		float[] segmentLengths = new float[pts.Length - 1];
		for (int i = 0; i < pts.Length - 1; i++)
		{
			float _Length = (pts[i + 1] - pts[i]).magnitude;
			segmentLengths[i] = _Length;
			_TotalLength += _Length;
		}
		int braIndex = 1;
		float _TotalLengthSoFar = 0f;
		double _Clamp = 0.0;
		do
		{
			double _StartBoundary = _TotalLengthSoFar / _TotalLength;
			double _EndBoundary = (_TotalLengthSoFar + segmentLengths[braIndex]) / _TotalLength;
			_Clamp = (double)t - _StartBoundary;
			_Clamp /= _EndBoundary - _StartBoundary;
			if (_Clamp < 0.0 || _Clamp > 1.0)
			{
				_TotalLengthSoFar += segmentLengths[braIndex];
				braIndex++;
				continue;
			}
			break;
		}
		while (braIndex < _PointsLength + 1);
		braIndex = UnityEngine.Mathf.Min(braIndex, _PointsLength);
		// The local value is clamped so the result stays inside the chosen segment.
		_Clamp = UnityEngine.Mathf.Clamp01((float)_Clamp);
		UnityEngine.Vector3 _Point0 = pts[braIndex - 1];
		UnityEngine.Vector3 _Point1 = pts[braIndex];
		UnityEngine.Vector3 _Point2 = pts[braIndex + 1];
		UnityEngine.Vector3 _Point3 = pts[braIndex + 2];
		return 0.5f * ((-_Point0 + 3f * _Point1 - 3f * _Point2 + _Point3) * (float)(_Clamp * _Clamp * _Clamp) + (2f * _Point0 - 5f * _Point1 + 4f * _Point2 - _Point3) * (float)(_Clamp * _Clamp) + (-_Point0 + _Point2) * (float)_Clamp + 2f * _Point1);
	}

	/// <summary>
	/// Derivative with respect to the segment-local value. It is not multiplied by the segment
	/// count.
	/// </summary>
	public static UnityEngine.Vector3 Velocity(UnityEngine.Vector3[] pts, float t)
	{
		int _PointsLength = pts.Length - 3;
		int _Point = UnityEngine.Mathf.Min(UnityEngine.Mathf.FloorToInt(t * (float)_PointsLength), _PointsLength - 1);
		float _Clamp = t * (float)_PointsLength - (float)_Point;
		UnityEngine.Vector3 _Point0 = pts[_Point];
		UnityEngine.Vector3 _Point1 = pts[_Point + 1];
		UnityEngine.Vector3 _Point2 = pts[_Point + 2];
		UnityEngine.Vector3 _Point3 = pts[_Point + 3];
		return 0.5f * ((-_Point0 + 3f * _Point1 - 3f * _Point2 + _Point3) * 3f * (_Clamp * _Clamp) + (2f * _Point0 - 5f * _Point1 + 4f * _Point2 - _Point3) * 2f * _Clamp + (-_Point0 + _Point2));
	}

	/// <summary>
	/// Approximates the curve with 20 straight lines. Gizmos only draw from Unity's gizmo
	/// callbacks.
	/// </summary>
	public static void GizmoDraw(UnityEngine.Vector3[] pts, float t)
	{
		UnityEngine.Gizmos.color = UnityEngine.Color.white;
		UnityEngine.Vector3 lp = Interp(pts, 0f);
		for (int i = 1; i <= 20; i++)
		{
			float t2 = (float)i / 20f;
			UnityEngine.Vector3 pp = Interp(pts, t2);
			UnityEngine.Gizmos.DrawLine(pp, lp);
			lp = pp;
		}
	}
}

/*
 * Serializable pairing of a Spline.Path with its EPathSplineType.
 */
using System;
using UnityEngine;

[Serializable]
public class PathSubSpline
{
	public Spline.Path Path;
	public EPathSplineType Type;
}

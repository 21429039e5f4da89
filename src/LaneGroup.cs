/*
 * Holds up to three lane objects and turns each into a path of points. ConfigPath runs
 * GetTransforms on each lane to gather its child transforms, excluding the lane's own transform
 * and sorted by name, and assigns each array to the center, right or left path through a
 * conversion from Transform[] to Spline.Path. An unassigned lane gets an empty array. The Has
 * methods only test whether a lane object is assigned.
 */
using UnityEngine;
using System.Collections.Generic;

public class LaneGroup : MonoBehaviour 
{
	public ELaneGroup Type;
	public GameObject LaneCenter;
	public GameObject LaneRight;
	public GameObject LaneLeft;

	private Transform[] t_LaneCenter = new Transform[0];
	private Transform[] t_LaneRight = new Transform[0];
	private Transform[] t_LaneLeft = new Transform[0];
	private Transform[] t_empty = new Transform[0];
	private List<Transform> transforms = new List<Transform>();

	public Spline.Path pathCenter { get; set; }
	public Spline.Path pathRight { get; set; }
	public Spline.Path pathLeft { get; set; }

	public Transform[] GetTransforms(GameObject spline) 
	{
		if( spline == null ) {
			return t_empty;
		}

		transforms.Clear();
		transforms.AddRange(
			spline.GetComponentsInChildren<Transform>() );
		transforms.Remove (spline.transform);
		// Order comes from string comparison of names, not numbers: Point10 sorts before Point2,
		// so point names need equal-width numbering.
		transforms.Sort(delegate (Transform a, Transform b)  {
			return a.name.CompareTo(b.name);
		});
		return transforms.ToArray();
	}

	public void ConfigPath() 
	{
		t_LaneCenter = (LaneCenter != null) ? GetTransforms(LaneCenter) : t_empty;
		t_LaneRight = (LaneRight != null) ? GetTransforms(LaneRight) : t_empty;
		t_LaneLeft = (LaneLeft != null) ? GetTransforms(LaneLeft) : t_empty;

		pathCenter = t_LaneCenter;
		pathRight = t_LaneRight;
		pathLeft = t_LaneLeft;
	}

	public bool HasLeftLane() {
		return (LaneLeft != null) ? true : false;
	}
	
	public bool HasRightLane() {
		return (LaneRight != null) ? true : false;
	}
	
	public bool HasCenterLane() {
		return (LaneCenter != null) ? true : false;
	}
}

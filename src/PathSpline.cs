using UnityEngine;
using System.Collections.Generic;
//* Path Spline class handles all the paths in Endless Runner, meaning that in this class are all the needed spline to put collectibles
//* , pickup paths for the character and enemy spawn paths. There are validations on the ConfigPaths functions to avoid null exceptions
//* or other errors.
public class PathSpline : MonoBehaviour
{
    public LaneGroup    FirstLaneGroup  =   null;               //* Contained First LaneGroup path
    public LaneGroup    SecondLaneGroup =   null;               //* Contained Second LaneGroup path
    public LaneGroup    ThirdLaneGroup  =   null;               //* Contained Third LaneGroup path
    public LaneGroup    RightExtraLane  =   null;               //* Contained RightExtra LaneGroup path
    public LaneGroup    LeftExtraLane   =   null;               //* Contained LeftExtra LaneGroup path
    public GameObject   BonusItemSplineRoot =   null;               //* Contained Bonus Root Path
    public GameObject   BonusItemExtraSplineRoot    =   null;       //* Contained Extra Bonus Path

    /// <summary>
    /// Cached control points, filled only by ConfigPaths; until then GetSpline hands out the empty
    /// array.
    /// </summary>
    private Transform[] t_BonusItemSplineRoot   =   new Transform[0];
    private Transform[] t_BonusItemExtraSplineRoot  =   new Transform[0];
    private Transform[] t_empty =   new Transform[0];
    private List<Transform> transforms  =   new List<Transform>();
    /// <summary>
    /// A single shared instance: each GetSpline call overwrites its Type and Path, so a caller
    /// holding an earlier result sees the newer values.
    /// </summary>
    public PathSubSpline    subSpline   =   new PathSubSpline();
    //* Creates visual path 
    private void OnDrawGizmos()
    {
        if(BonusItemSplineRoot)
            DrawPath(BonusItemSplineRoot, Color.green);

        if(BonusItemExtraSplineRoot)
            DrawPath(BonusItemExtraSplineRoot, Color.blue);

        //* First LaneGroup
        if(FirstLaneGroup)
        {
            if(FirstLaneGroup.LaneCenter)
                DrawPath(FirstLaneGroup.LaneCenter, Color.yellow);
            if(FirstLaneGroup.LaneRight)
                DrawPath(FirstLaneGroup.LaneRight, Color.blue);
            if(FirstLaneGroup.LaneLeft)
                DrawPath(FirstLaneGroup.LaneLeft, Color.red);
        }

        //* Second LaneGroup
        if(SecondLaneGroup)
        {
            if(SecondLaneGroup.LaneCenter)
                DrawPath(SecondLaneGroup.LaneCenter, Color.yellow);
            if(SecondLaneGroup.LaneRight)
                DrawPath(SecondLaneGroup.LaneRight, Color.blue);
            if(SecondLaneGroup.LaneLeft)
                DrawPath(SecondLaneGroup.LaneLeft, Color.red);
        }

        //* RightExtra LaneGroup
        if(RightExtraLane)
        {
            if(RightExtraLane.LaneCenter)
                DrawPath(RightExtraLane.LaneCenter, Color.yellow);
            if(RightExtraLane.LaneRight)
                DrawPath(RightExtraLane.LaneRight, Color.blue);
            if(RightExtraLane.LaneLeft)
                DrawPath(RightExtraLane.LaneLeft, Color.red);
        }


        //* Third LaneGroup
        if(ThirdLaneGroup)
        {
            if(ThirdLaneGroup.LaneCenter)
                DrawPath(ThirdLaneGroup.LaneCenter, Color.yellow);
            if(ThirdLaneGroup.LaneRight)
                DrawPath(ThirdLaneGroup.LaneRight, Color.blue);
            if(ThirdLaneGroup.LaneLeft)
                DrawPath(ThirdLaneGroup.LaneLeft, Color.red);
        }

        //* LeftExtra LaneGroup
        if(LeftExtraLane)
        {
            if(LeftExtraLane.LaneCenter)
                DrawPath(LeftExtraLane.LaneCenter, Color.yellow);
            if(LeftExtraLane.LaneRight)
                DrawPath(LeftExtraLane.LaneRight, Color.blue);
            if(LeftExtraLane.LaneLeft)
                DrawPath(LeftExtraLane.LaneLeft, Color.red);
        }
    }

    //* Handy function for spline sweeping
    private void DrawPath(GameObject spline, Color color)
    {
        // Control points are collected on every gizmo redraw, so the drawn path follows the
        // current children even before ConfigPaths runs.
        Transform[] transformsArray =   GetTransforms(spline);
        int lenght  =   transformsArray.GetLength(0);
        Vector3[] nodes =   new Vector3[lenght];
        for(int i=0; i<transformsArray.Length; i++)
        {
            nodes[i]    =   transformsArray[i].position;
        }
        Spline.GizmoDraw(nodes, 0, color);
    }

    //* Main getter for the subspline
    public PathSubSpline    GetSpline(EPathSplineType type)
    {
        // Type is set before the switch, so an unknown type still changes the shared subSpline
        // even though null is returned.
        subSpline.Type  =   type;
        switch(type)
        {
            case    EPathSplineType.eBonusSplineRoot:
                subSpline.Path  =   (t_BonusItemSplineRoot.Length > 0) ? t_BonusItemSplineRoot : t_empty;
                break;
            case    EPathSplineType.eBonusSplineExtra:
                subSpline.Path  =   (t_BonusItemExtraSplineRoot.Length > 0) ? t_BonusItemExtraSplineRoot : t_empty;
                break;
            default:
                Debug.LogError("Spline doesnt exist!");
                return  null;
        }
        return  subSpline;
    }

    //* Spline Sweeper getting all the control points
    public Transform[]  GetTransforms(GameObject spline)
    {
        if(spline   ==  null)
            return t_empty;
        // transforms is a reused buffer; ToArray below returns a new array, so the arrays cached
        // by ConfigPaths are not cleared by later calls.
        transforms.Clear();
        // GetComponentsInChildren returns the root itself and all nested levels, not just direct
        // children.
        transforms.AddRange(spline.GetComponentsInChildren<Transform>());
        // The root is dropped so that only its descendants count as control points.
        transforms.Remove(spline.transform);
        transforms.Sort(
        delegate(Transform a, Transform b)
        {
            // Points are ordered by name, not by hierarchy order: "P10" sorts before "P2", so
            // numbered names need equal width (P01, P02). List.Sort is not stable, so duplicate
            // names have no fixed order.
            return  a.name.CompareTo(b.name);
        }
        );
        return transforms.ToArray();
    }

    //* If anything changes, the paths are updated everytime
    public void ConfigPaths()
    {
        // A missing root falls back to the shared empty array, which GetSpline also returns for an
        // empty path.
        t_BonusItemSplineRoot   =   (BonusItemSplineRoot)   ? GetTransforms(BonusItemSplineRoot)   :   t_empty;
        t_BonusItemExtraSplineRoot  =   (BonusItemExtraSplineRoot)  ? GetTransforms(BonusItemExtraSplineRoot)    :   t_empty;

        // Each lane group refreshes its own paths; unassigned groups are skipped.
        if(FirstLaneGroup)
            FirstLaneGroup.ConfigPath();
        if(SecondLaneGroup)
            SecondLaneGroup.ConfigPath();
        if(ThirdLaneGroup)
            ThirdLaneGroup.ConfigPath();
        if(RightExtraLane)
            RightExtraLane.ConfigPath();
        if(LeftExtraLane)
            LeftExtraLane.ConfigPath();
    }
}

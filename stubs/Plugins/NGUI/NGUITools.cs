// Stand-in for NGUI's NGUITools and NGUIMath helpers (outside plug-in, not in the repository): the calls the game makes.
using UnityEngine;

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		if (go) go.SetActive(state);
	}

	// A copy of prefab under parent, at its origin, keeping the prefab's scale.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		if (parent == null) return go;
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = prefab.transform.localScale;
		go.layer = parent.layer;
		return go;
	}

	// Removed at once, so the parent's child list shrinks before the next line runs.
	public static void DestroyImmediate(Object obj)
	{
		if (obj) Object.DestroyImmediate(obj);
	}
}

public static class NGUIMath
{
	// World-space bounds of every widget under the transform (a widget is its relativeSize, a label's text extent or else one unit, scaled by its transform and placed by its pivot).
	public static Bounds CalculateAbsoluteWidgetBounds(Transform trans)
	{
		return Measure(trans, null);
	}

	// Bounds of the widgets under child, in root's local space.
	public static Bounds CalculateRelativeWidgetBounds(Transform root, Transform child)
	{
		return Measure(child, root);
	}

	static Bounds Measure(Transform trans, Transform space)
	{
		UIWidget[] widgets = trans.GetComponentsInChildren<UIWidget>();
		Bounds b = new Bounds(space == null ? trans.position : space.InverseTransformPoint(trans.position), Vector3.zero);
		bool first = true;
		foreach (UIWidget w in widgets)
		{
			Vector2 size = w.relativeSize;
			Vector2 c = w.pivotOffset;
			for (int i = 0; i < 4; ++i)
			{
				Vector3 local = new Vector3((c.x + ((i & 1) == 0 ? -0.5f : 0.5f)) * size.x, (c.y + ((i & 2) == 0 ? -0.5f : 0.5f)) * size.y, 0f);
				Vector3 p = w.transform.TransformPoint(local);
				if (space != null) p = space.InverseTransformPoint(p);
				if (first) { b = new Bounds(p, Vector3.zero); first = false; }
				else b.Encapsulate(p);
			}
		}
		return b;
	}
}

// Stand-in for NGUI's UIGrid, UITable, UIDraggablePanel and SpringPanel (outside plug-in, not in the repository): children laid out in order, a panel that springs to a place.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool sorted;
	public bool hideInactive = true;

	// Places the children cell by cell (by name when sorted).
	public void Reposition()
	{
		List<Transform> list = UITable.Children(transform, sorted, hideInactive);
		for (int i = 0; i < list.Count; ++i)
		{
			int line = maxPerLine > 0 ? i / maxPerLine : 0;
			int pos = maxPerLine > 0 ? i % maxPerLine : i;
			float z = list[i].localPosition.z;
			list[i].localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * pos, -cellHeight * line, z)
				: new Vector3(cellWidth * line, -cellHeight * pos, z);
		}
	}
}

public class UITable : MonoBehaviour
{
	public int columns;
	public Vector2 padding = Vector2.zero;
	public bool sorted;
	public bool hideInactive = true;

	// Stacks the children top to bottom (by name when sorted), each as tall as its widgets, in `columns` columns (0: one).
	public void Reposition()
	{
		List<Transform> list = Children(transform, sorted, hideInactive);
		float x = 0f, y = 0f, rowHeight = 0f;
		for (int i = 0; i < list.Count; ++i)
		{
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform, list[i]);
			list[i].localPosition += new Vector3(x + padding.x - b.min.x, y - padding.y - b.max.y, 0f);
			rowHeight = Mathf.Max(rowHeight, b.size.y + padding.y * 2f);
			x += b.size.x + padding.x * 2f;
			if (columns <= 0 || (i + 1) % columns == 0) { x = 0f; y -= rowHeight; rowHeight = 0f; }
		}
	}

	internal static List<Transform> Children(Transform t, bool sorted, bool hideInactive)
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < t.childCount; ++i)
		{
			Transform c = t.GetChild(i);
			if (!hideInactive || c.gameObject.activeSelf) list.Add(c);
		}
		if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		return list;
	}
}

public class UIDraggablePanel : MonoBehaviour
{
}

// Moves its object's local position toward target, faster the higher the strength, then stops.
public class SpringPanel : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;

	void Update()
	{
		Vector3 p = transform.localPosition;
		p = Vector3.Lerp(p, target, 1f - Mathf.Exp(-strength * Time.unscaledDeltaTime));
		if ((p - target).magnitude < 0.01f) { p = target; enabled = false; }
		transform.localPosition = p;
	}

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}
}

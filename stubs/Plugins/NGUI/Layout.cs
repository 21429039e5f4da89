// Stand-in for NGUI's UIGrid, UITable, UIDraggablePanel and SpringPanel (outside plug-in, not in the repository): children stacked in order, a panel moved to a place.
using UnityEngine;

public class UIGrid : MonoBehaviour { }

public class UITable : MonoBehaviour
{
	// Stacks the active children top to bottom in child order, each as tall as its widgets.
	public void Reposition()
	{
		float y = 0f;
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform c = transform.GetChild(i);
			if (!c.gameObject.activeSelf) continue;
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform, c);
			c.localPosition += new Vector3(-b.min.x, y - b.max.y, 0f);
			y -= b.size.y;
		}
	}
}

public class UIDraggablePanel : MonoBehaviour
{
}

// Puts the panel at the position at once (NGUI springs it there over time).
public static class SpringPanel
{
	public static void Begin(GameObject go, Vector3 pos, float strength) { go.transform.localPosition = pos; }
}

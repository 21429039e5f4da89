// Stand-in for NGUI's widgets (UIWidget, UILabel, UISprite, UIFilledSprite, UIAtlas, UIFont; outside plug-in, not in the repository): they keep what the game sets; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	public Color color { get; set; } = Color.white;
	public Pivot pivot { get; set; } = Pivot.Center;

	// Offset of the widget's centre from its pivot, in units of its size (relativeSize, scaled by its transform).
	public Vector2 pivotOffset
	{
		get
		{
			int i = (int)pivot;
			return new Vector2(0.5f - (i % 3) * 0.5f, (i / 3) * 0.5f - 0.5f);
		}
	}

	public virtual Vector2 relativeSize { get { return Vector2.one; } }

	// Nothing is drawn, so there is nothing to redraw.
	public void MarkAsChanged() { }
}

public class UILabel : UIWidget
{
	string mText = "";

	public string text { get { return mText; } set { mText = value ?? ""; } }

	// Printed size in character heights: about half a height per character across, one per line down.
	public override Vector2 relativeSize
	{
		get
		{
			string[] lines = mText.Split('\n');
			int longest = 0;
			foreach (string l in lines) longest = Mathf.Max(longest, l.Length);
			return new Vector2(Mathf.Max(1, longest) * 0.5f, lines.Length);
		}
	}
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UIFilledSprite : UISprite
{
	float mFill = 1f;
	public float fillAmount { get { return mFill; } set { mFill = Mathf.Clamp01(value); } }
}

public class UIAtlas : MonoBehaviour
{
	public UIAtlas replacement;
}

public class UIFont : MonoBehaviour
{
	public UIFont replacement;
}


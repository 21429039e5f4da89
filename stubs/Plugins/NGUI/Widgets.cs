// Stand-in for NGUI's widgets (UIWidget, UILabel, UISprite, UIFilledSprite, UIAtlas, UIFont, UIPanel; outside plug-in, not in the repository): they keep what the game sets; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	Color mColor = Color.white;
	Pivot mPivot = Pivot.Center;
	int mDepth;
	bool mChanged = true;

	public Color color { get { return mColor; } set { mColor = value; mChanged = true; } }
	public float alpha { get { return mColor.a; } set { Color c = mColor; c.a = value; color = c; } }
	public int depth { get { return mDepth; } set { mDepth = value; mChanged = true; } }
	public Pivot pivot { get { return mPivot; } set { mPivot = value; mChanged = true; } }

	// Offset of the widget's centre from its pivot, in units of its size (the size is the transform's scale).
	public Vector2 pivotOffset
	{
		get
		{
			int i = (int)mPivot;
			return new Vector2(0.5f - (i % 3) * 0.5f, (i / 3) * 0.5f - 0.5f);
		}
	}

	public virtual Vector2 relativeSize { get { return Vector2.one; } }

	public void MarkAsChanged() { mChanged = true; }

	public virtual void MakePixelPerfect()
	{
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), p.z);
		Vector3 s = transform.localScale;
		transform.localScale = new Vector3(Mathf.Round(s.x), Mathf.Round(s.y), 1f);
	}
}

public class UILabel : UIWidget
{
	public UIFont font;
	string mText = "";

	public string text { get { return mText; } set { mText = value ?? ""; MarkAsChanged(); } }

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
	public UIAtlas atlas;
	public string spriteName;
}

public class UIFilledSprite : UISprite
{
	float mFill = 1f;
	public float fillAmount { get { return mFill; } set { mFill = Mathf.Clamp01(value); MarkAsChanged(); } }
}

public class UIAtlas : MonoBehaviour
{
	public UIAtlas replacement;
}

public class UIFont : MonoBehaviour
{
	public UIFont replacement;
}

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
}

/*
 * Gesture delegate that, when enabled, lets a gesture begin only if one of its touches lies inside
 * the on-screen rectangle of a registered NGUI widget. It records that widget's GameObject as
 * StartObject for callers to read afterwards. When disabled, every gesture may begin and
 * StartObject is null. Widget corners are projected through the camera that Start finds by name.
 */
using UnityEngine;
using System.Collections.Generic;

public class AreaGestureRecognizerDelegate : GestureRecognizerDelegate
{	
	private List<UIWidget> m_oWidgetAreas;
	private Camera m_NGUICamera;
	private bool m_bEnabled;
	private GameObject m_StartObject;
	
	public bool Enabled
	{
		get
		{
			return m_bEnabled;
		}
		
		set
		{
			m_bEnabled = value;
		}
	}
	
	public GameObject StartObject
	{
		get
		{
			return m_StartObject;
		}
	}
	
	void Start()
	{
		m_bEnabled = false;
		m_oWidgetAreas = new List<UIWidget>();
		
		
		if (GameObject.Find("2D UICamera") != null)
		{
			m_NGUICamera = GameObject.Find("2D UICamera").GetComponent<Camera>();
		}
		else 
		{
			Debug.LogWarning("AreaGestureRecognizerDelegate: No UICamera in the level!");
		}		
	}

	public void AddWidget(UIWidget widget)
	{
		if(widget != null)
		{
			m_oWidgetAreas.Add(widget);
		}
	}
	
	public void RemoveWidget(UIWidget widget)
	{
		m_oWidgetAreas.Remove(widget);
	}
	
	
	/// <summary>
	/// Widgets are tried in list order, and the first one holding any touch wins. An empty list
	/// while enabled refuses the gesture.
	/// </summary>
	public override bool CanBegin( Gesture gesture, FingerGestures.IFingerList touches)
	{
		m_StartObject = null;
		
		if(m_bEnabled)
		{	
			foreach(UIWidget widget in m_oWidgetAreas)
			{	
				Bounds bounds = NGUIMath.CalculateAbsoluteWidgetBounds(widget.transform);
				Vector3 topleft = bounds.center;
				topleft.x = topleft.x - bounds.extents.x;
				topleft.y = topleft.y + bounds.extents.y;
					
				Vector3 bottomright = bounds.center;
				bottomright.x = bottomright.x + bounds.extents.x;
				bottomright.y = bottomright.y - bounds.extents.y;
				
				
				// Screen y grows upward, so topleft has the larger y. For example, corners at
				// (100,400) and (300,200) accept a touch at (150,250).
				Vector3 topleftInScreenPos = m_NGUICamera.WorldToScreenPoint(topleft);
				Vector3 bottomRightInScreenPos = m_NGUICamera.WorldToScreenPoint(bottomright);
				
				Vector3 TouchPosition = Vector3.zero;
				
				for(int i = 0; i < touches.Count; ++i)
				{
					TouchPosition = touches[i].Position;
				
					if( TouchPosition.x >= topleftInScreenPos.x && TouchPosition.x <= bottomRightInScreenPos.x &&
						TouchPosition.y <= topleftInScreenPos.y && TouchPosition.y >= bottomRightInScreenPos.y)
					{
						m_StartObject = widget.gameObject;
						return true;
					}
				}
			}
			return false;
		}
		return true;
	}
}

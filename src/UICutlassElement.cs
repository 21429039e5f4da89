/*
 * Marker data on a UI element: its kind (button, slider, or none by default), an index that starts
 * at -1, and a selected flag that other code sets.
 */
using UnityEngine;

public class UICutlassElement : MonoBehaviour
{
	public enum EElementType
	{
		eButton = 0,
		eSlider,
		eNone
	}
	
	public EElementType m_Type = EElementType.eNone;
	private int m_Index = -1;
	
	public int Index
	{
		get{return m_Index;}
		set{m_Index = value;}
	}
	private bool m_bAlreadySelected = false;
	public bool AlreadySelected
	{
		get{return m_bAlreadySelected;}
		set{m_bAlreadySelected = value;}
	}
}

/*
 * Tags a character-selection widget with a type and passes itself to HudCharacterSelection on
 * click.
 */
using UnityEngine;

public class UICharacterSelectionElement : MonoBehaviour 
{
	public enum EType
	{
		NoType	= 0,
		MaleSex,
		FemaleSex,
		AcceptButton
	}
	
	public EType	m_Type;
	
	public void OnClick()
	{
		MonoSingleton<HudCharacterSelection>.Instance.OnElementClick(this);
	}
}

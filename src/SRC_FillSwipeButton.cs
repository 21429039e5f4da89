/*
 * Same stepped fill as the round button, applied to the attack or defend texture sprite chosen by
 * sequence type.
 */
using UnityEngine;
using System.Collections;

public class SRC_FillSwipeButton : MonoBehaviour
{
	
	public Animation			anim;
	public UIFilledSprite 		attackTexture;
	public UIFilledSprite 		defendTexture;
	
	public float 				delta;
	public float 				seconds;

	/// <summary>
	/// Must be set before FillButton, since TextureFill checks it only once at its start.
	/// </summary>
	HudBossBattle.ESequenceType m_eType;

	public void FillButton()
	{
		attackTexture.fillAmount = 0.0f;
		defendTexture.fillAmount = 0.0f;
		StartCoroutine(TextureFill());
	}

	public void SetSequenceType( HudBossBattle.ESequenceType type )
	{
		m_eType = type;
	}

	IEnumerator TextureFill()
	{
		if( m_eType == HudBossBattle.ESequenceType.eAttack )
		{
			// For example, delta 0.5 and seconds 0.2 reach full in 2 steps.
			while(attackTexture.fillAmount < 1)
			{
				attackTexture.fillAmount += delta;
				yield return new WaitForSeconds(seconds);
			}
		}
		else if ( m_eType == HudBossBattle.ESequenceType.eDefense )
		{
			while(defendTexture.fillAmount < 1)
			{
				defendTexture.fillAmount += delta;
				yield return new WaitForSeconds(seconds);
			}
		}
	}
}

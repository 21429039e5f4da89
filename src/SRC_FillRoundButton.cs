/*
 * Fills the attack or defend circle in steps by coroutine, after resetting both circles to empty.
 */
using UnityEngine;
using System.Collections;

public class SRC_FillRoundButton : MonoBehaviour
{
	
	public Animation			anim;
	public UIFilledSprite 		attackCircle;
	public UIFilledSprite 		defendCircle;
	public float 				delta;
	public float 				seconds;

	/// <summary>
	/// Read once when CircleFill starts, so SetSequenceType must be called before FillButton; any
	/// other type leaves both circles empty.
	/// </summary>
	HudBossBattle.ESequenceType m_eType;

	void OnPress()
	{
	}
	
	public void FillButton()
	{
		attackCircle.fillAmount = 0.0f;
		defendCircle.fillAmount = 0.0f;
		StartCoroutine(CircleFill());
	}

	public void SetSequenceType( HudBossBattle.ESequenceType type )
	{
		m_eType = type;
	}

	IEnumerator CircleFill()
	{
		if( m_eType == HudBossBattle.ESequenceType.eAttack )
		{
			// Adds delta every `seconds` until the amount reaches 1; delta must be positive for
			// the loop to end. With delta 0.25 and seconds 0.1, it takes 4 steps, about 0.4
			// seconds.
			while(attackCircle.fillAmount < 1)
			{
				attackCircle.fillAmount += delta;
				yield return new WaitForSeconds(seconds);
			}
		}
		else if ( m_eType == HudBossBattle.ESequenceType.eDefense )
		{
			while(defendCircle.fillAmount < 1)
			{
				defendCircle.fillAmount += delta;
				yield return new WaitForSeconds(seconds);
			}
		}
	}
}

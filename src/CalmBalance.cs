/*
 * Tracks a calm value from -50 to 50, split into four zones that are each 25 wide. Each restore
 * interval the value drifts upward by an amount based on Meditation level. Update then moves the
 * current zone at most one step toward the value, and on each step it updates the player's wound
 * flag, the multiplier and the HUD multiplier label. Decrease and IncreaseForPsycheGel change the
 * value directly and restart the restore wait, so the zone catches up over the next frames.
 * Restart returns the value, zone, timer and multiplier to their starting state and clears the
 * wound flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class CalmBalance : MonoSingleton<CalmBalance> 
{
	/// <summary>
	/// Order matters because Update moves only to a neighbouring zone. Awake sets the ranges as
	/// Fear -50 to -25, Balanced -25 to 0, LevelUp1 0 to 25 and LevelUp2 25 to 50.
	/// </summary>
	public enum EBalanceZone
	{
		FearZone = 0,
		BalancedZone,
		LevelUp1Zone,
		LevelUp2Zone
	}
	
	/// <summary>
	/// Lower and upper bound for each zone; Awake replaces both dictionaries with new ones, so
	/// values set before Awake are lost.
	/// </summary>
	public Dictionary<EBalanceZone, float> m_MinZoneValues;
	public Dictionary<EBalanceZone, float> m_MaxZoneValues;
	/// <summary>
	/// The value starts at this zone's lower bound on Awake and Restart; with the default Balanced
	/// zone that is -25.
	/// </summary>
	public EBalanceZone m_StartZone = EBalanceZone.BalancedZone;
	/// <summary>
	/// This zone's upper bound caps every change to the value, and the restore stops once the value
	/// reaches it.
	/// </summary>
	public EBalanceZone m_LastZone = EBalanceZone.LevelUp2Zone;
	public float m_RestoreWaitTimer = 1.0f;
	public float m_IncreaseCalmValue = 0.5f;
	public float m_DecreaseCalmValue = 25.0f;
	public float m_IncreasePsychGelValue = 25.0f;
	public int m_MultiplierMaxValue = 3;

	#region private members
	private EBalanceZone m_eCurrentZone = EBalanceZone.BalancedZone;
	/// <summary>
	/// 1 in Fear and Balanced, 2 in LevelUp1, 3 in LevelUp2; it changes only when Update changes
	/// the zone.
	/// </summary>
	private int m_iMultiplier = 1;
	private float m_fValue;
	private float m_fRestoreTimer;
	#endregion

	#region public properties
	public float Value { get { return m_fValue; } }
	/// <summary>
	/// Setting the zone does not change the value, so the next Update steps the zone back toward
	/// the value.
	/// </summary>
	public EBalanceZone CurrentZone { get { return m_eCurrentZone; } set { m_eCurrentZone = value; } }
	public int Multiplier { get { return m_iMultiplier; } }
	#endregion
	
	#region unity methods
	void Awake()
	{
		m_MinZoneValues = new Dictionary<EBalanceZone, float>();

		m_MinZoneValues.Add(EBalanceZone.FearZone, -50.0f);
		m_MinZoneValues.Add(EBalanceZone.BalancedZone, -25.0f);
		m_MinZoneValues.Add(EBalanceZone.LevelUp1Zone, 0.0f);
		m_MinZoneValues.Add(EBalanceZone.LevelUp2Zone, 25.0f);

		m_MaxZoneValues = new Dictionary<EBalanceZone, float>();

		m_MaxZoneValues.Add(EBalanceZone.FearZone, -25.0f);
		m_MaxZoneValues.Add(EBalanceZone.BalancedZone, 0.0f);
		m_MaxZoneValues.Add(EBalanceZone.LevelUp1Zone, 25.0f);
		m_MaxZoneValues.Add(EBalanceZone.LevelUp2Zone, 50.0f);

		m_eCurrentZone = m_StartZone;
		m_fValue = m_MinZoneValues[m_eCurrentZone];
		m_fRestoreTimer = 0.0f;
		m_iMultiplier = 1;		
	}
	
	public void Restart()
	{
		m_eCurrentZone = m_StartZone;
		PlayerHealth.Instance.EnableWound = false;
		m_fValue = m_MinZoneValues[m_eCurrentZone];
		m_fRestoreTimer = 0.0f;
		m_iMultiplier = 1;		
	}

	
	void Update() 
	{
		// During the boss battle state nothing changes here: no restore, no timer and no zone
		// changes.
		if( GameLogic.Instance.IsInState( "BossBattle" ) )
			return;

		m_fRestoreTimer += Time.deltaTime;		

		//Slowly restore balance over time, no more buildup
		if( m_fRestoreTimer >= m_RestoreWaitTimer && m_fValue < m_MaxZoneValues[m_LastZone] )
		{
			// The restore adds a tick once per wait interval, and only while the value is below
			// the top bound; Decrease and IncreaseForPsycheGel reset this timer.
			m_fRestoreTimer = 0.0f;

			int nMeditationLevel = SaveGameManager.Instance.PlayerSlot.GetUpgradeLevel(Upgrade.EType.Meditation);
			// Each Meditation level adds 20% to the tick: with 0.5 and level 3, 0.5 + 0.5 * 0.2 *
			// 3 = 0.8.
			m_fValue += m_IncreaseCalmValue + m_IncreaseCalmValue * 0.2f * nMeditationLevel;
			m_fValue = Mathf.Clamp(m_fValue, m_MinZoneValues[EBalanceZone.FearZone], m_MaxZoneValues[m_LastZone]);
		}

		//Update zone
		if( m_fValue >= m_MaxZoneValues[m_eCurrentZone] )
		{
			// The value has reached the current zone's upper bound, so the zone moves up one step;
			// a jump across several zones takes one frame per zone.
			switch( m_eCurrentZone )
			{
				case EBalanceZone.FearZone:
					m_eCurrentZone = EBalanceZone.BalancedZone;
					PlayerHealth.Instance.EnableWound = false;
					break;

				case EBalanceZone.BalancedZone:
					PlayerHealth.Instance.EnableWound = false;
					m_eCurrentZone = EBalanceZone.LevelUp1Zone;
					m_iMultiplier = 2;
					ActiveAnimation.Play(HudManager.Instance.calmMultiplier, "HUD_Multiplier", AnimationOrTween.Direction.Forward);
					HudManager.Instance.calmMultiplierTitle.SetActive(true);
					// With a CreditBooster the label shows double the multiplier, 4x here, while
					// m_iMultiplier itself stays 2.
					if(SaveGameManager.Instance.PlayerSlot.GetPremiumAmount(Premium.EType.CreditBooster) >= 1)
					{
						int nMultiplier = m_iMultiplier * 2;
						HudManager.Instance.calmMultiplier.GetComponent<UILabel>().text = nMultiplier.ToString() + "x";
					}
					else
					{
						HudManager.Instance.calmMultiplier.GetComponent<UILabel>().text = m_iMultiplier.ToString() + "x";
					}
					break;

				case EBalanceZone.LevelUp1Zone:
					PlayerHealth.Instance.EnableWound = false;
					m_eCurrentZone = EBalanceZone.LevelUp2Zone;
					m_iMultiplier = 3;
					ActiveAnimation.Play(HudManager.Instance.calmMultiplier, "HUD_Multiplier", AnimationOrTween.Direction.Forward);
					HudManager.Instance.calmMultiplierTitle.SetActive(true);
					if(SaveGameManager.Instance.PlayerSlot.GetPremiumAmount(Premium.EType.CreditBooster) >= 1)
					{
						int nMultiplier = m_iMultiplier * 2;
						HudManager.Instance.calmMultiplier.GetComponent<UILabel>().text = nMultiplier.ToString() + "x";
					}
					else
					{
						HudManager.Instance.calmMultiplier.GetComponent<UILabel>().text = m_iMultiplier.ToString() + "x";
					}
					break;

				// There is no higher zone. The clamp holds the value at 50, so once it is reached
				// this case runs every frame.
				case EBalanceZone.LevelUp2Zone:
					PlayerHealth.Instance.EnableWound = false;
					break;
			}
		}
		else if( m_fValue < m_MinZoneValues[m_eCurrentZone] )
		{
			// The value has fallen below the current zone's lower bound, so the zone moves down
			// one step.
			switch( m_eCurrentZone )
			{
				case EBalanceZone.FearZone:
					PlayerHealth.Instance.EnableWound = true;
					break;

				case EBalanceZone.BalancedZone:
					// Wounding is turned on only when the value is below the fear zone's upper
					// bound; every other zone change in Update turns it off.
					m_eCurrentZone = EBalanceZone.FearZone;
					PlayerHealth.Instance.EnableWound = true;
					break;

				case EBalanceZone.LevelUp1Zone:
					PlayerHealth.Instance.EnableWound = false;
					m_eCurrentZone = EBalanceZone.BalancedZone;
					m_iMultiplier = 1;
					// Leaving the multiplier zones plays the change animation in reverse and hides
					// the multiplier title.
					ActiveAnimation.Play(HudManager.Instance.calmMultiplier, "HUD_Multiplier_Change", AnimationOrTween.Direction.Reverse);
					HudManager.Instance.calmMultiplierTitle.SetActive(false); 
					break;

				case EBalanceZone.LevelUp2Zone:
					PlayerHealth.Instance.EnableWound = false;
					m_eCurrentZone = EBalanceZone.LevelUp1Zone;
					m_iMultiplier = 2;
					if(SaveGameManager.Instance.PlayerSlot.GetPremiumAmount(Premium.EType.CreditBooster) >= 1)
					{
						int nMultiplier = m_iMultiplier * 2;
						HudManager.Instance.calmMultiplier.GetComponent<UILabel>().text = nMultiplier.ToString() + "x";
					}
					else
					{
						HudManager.Instance.calmMultiplier.GetComponent<UILabel>().text = m_iMultiplier.ToString() + "x";
					}
					break;
			}
		}
	}
	#endregion
	#region public methods

	/// <summary>
	/// Lower bound of the start zone, the same value that Awake and Restart assign.
	/// </summary>
	public float GetStartValue() { return m_MinZoneValues[m_StartZone]; }

	public float GetMaxValue() { return m_MaxZoneValues[m_LastZone]; }
	
	/// <summary>
	/// Does nothing in the fear zone. Otherwise it subtracts 25 by default: from 10 the value
	/// becomes -15, and the next Update drops LevelUp1 to Balanced.
	/// </summary>
	public void Decrease()
	{
		if( m_eCurrentZone == EBalanceZone.FearZone )
			return;

		m_fValue -= m_DecreaseCalmValue;
		m_fValue = Mathf.Clamp(m_fValue, m_MinZoneValues[EBalanceZone.FearZone], m_MaxZoneValues[m_LastZone]);
		m_fRestoreTimer = 0.0f;
	}

	/// <summary>
	/// Works in the fear zone too: from -40, adding 25 gives -15, and the next Update moves to
	/// Balanced and clears wounding.
	/// </summary>
	public void IncreaseForPsycheGel()
	{
		m_fValue += m_IncreasePsychGelValue;
		m_fValue = Mathf.Clamp(m_fValue, m_MinZoneValues[EBalanceZone.FearZone], m_MaxZoneValues[m_LastZone]);
		m_fRestoreTimer = 0.0f;
	}
	#endregion
}

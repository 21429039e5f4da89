/*
 * Holds the player's forward speed for the current mode: run, free fall, zip line or drop zone.
 * OnHit drops speed to the mode's minimum, and Update lerps it back to the maximum over that
 * mode's restore time, while drop-zone speed stays fixed. UpdateMaxSpeeds scales all the bounds,
 * and GetCurrentSpeed adds upgrade bonuses while jumping or sliding.
 */
using UnityEngine;

public class PlayerSpeed : MonoSingleton<PlayerSpeed> {

    public enum EActualSpeedType
    {
		RunSpeed = 0,
		FreeFallSpeed,
		ZipLineSpeed,
		DropZoneModeSpeed,
    }

    public float MinRunSpeed;
    public float MaxRunSpeed = 16;

    public float MaxFreeFallSpeed = 40;
    public float MinFreeFallSpeed = 10;

    public float MaxZipLineSpeed = 30;
    public float MinZipLineSpeed = 10;

	public float DropZoneModeSpeed = 40;

    public float RunSpeedRestoreTime = 3;
    public float FreeFallSpeedRestoreTime = 3;
	public float ZipLineSpeedRestoreTime = 3;

    /// <summary>
    /// Seconds since the last hit; shared by all modes and left unchanged by SetSpeedType.
    /// </summary>
    private float m_fRestoreTimer;

    private float m_fCurrentSpeed;
    private EActualSpeedType m_eSpeedType;

	public float GlideJumpUpgradeIncrement = 1.0f;
	public float SlideRollUpgradeIncrement = 1.0f;

	private float currentMaxSpeed;
	private float currentMinSpeed;

	private float currentMaxFallSpeed;
	private float currentMinFallSpeed;

	private float currentMaxZipSpeed;
	private float currentMinZipSpeed;

    /// <summary>
    /// Write-only; a value set here is clamped into the current mode's range on the next Update.
    /// </summary>
    public float CurrentSpeed
    {
            set { m_fCurrentSpeed = value; }
    }

    void Start()
    {
			m_fRestoreTimer = 0;
			m_eSpeedType = EActualSpeedType.RunSpeed;
			m_fCurrentSpeed = MaxRunSpeed;

			currentMaxSpeed = MaxRunSpeed;
			currentMinSpeed = MinRunSpeed;
                        
			currentMaxFallSpeed = MaxFreeFallSpeed;
			currentMinFallSpeed = MinFreeFallSpeed;
            
			currentMaxZipSpeed = MaxZipLineSpeed;
			currentMinZipSpeed = MinZipLineSpeed;
    }

    void Update()
    {
			switch (m_eSpeedType) {
			case EActualSpeedType.RunSpeed:
				// For example, with min 8, max 16 and a 3 s restore time, speed is 12 1.5 s after
				// a hit; once at max the timer stops advancing.
				if (m_fCurrentSpeed < currentMaxSpeed) {
						m_fRestoreTimer += Time.deltaTime;
						m_fCurrentSpeed = Mathf.Lerp (currentMinSpeed, currentMaxSpeed, m_fRestoreTimer / RunSpeedRestoreTime);
				}
				// The clamp also lowers speed when a mode change lowers the maximum, so 40 after
				// free fall becomes 16 on the first run frame.
				m_fCurrentSpeed = Mathf.Clamp (m_fCurrentSpeed, currentMinSpeed, currentMaxSpeed);
				break;
			case EActualSpeedType.FreeFallSpeed:
				if (m_fCurrentSpeed < currentMaxFallSpeed) {
						m_fRestoreTimer += Time.deltaTime;		
						m_fCurrentSpeed = Mathf.Lerp (currentMinFallSpeed, currentMaxFallSpeed, m_fRestoreTimer / FreeFallSpeedRestoreTime);
				}
				m_fCurrentSpeed = Mathf.Clamp (m_fCurrentSpeed, currentMinFallSpeed, currentMaxFallSpeed);
				break;
			case EActualSpeedType.ZipLineSpeed:
				if (m_fCurrentSpeed < currentMaxZipSpeed) {
						m_fRestoreTimer += Time.deltaTime;
						m_fCurrentSpeed = Mathf.Lerp (currentMinZipSpeed, currentMaxZipSpeed, m_fRestoreTimer / ZipLineSpeedRestoreTime);
				}
				m_fCurrentSpeed = Mathf.Clamp (m_fCurrentSpeed, currentMinZipSpeed, currentMaxZipSpeed);
				break;
			case EActualSpeedType.DropZoneModeSpeed:
					// Drop zone speed is fixed at DropZoneModeSpeed every frame.
					m_fCurrentSpeed = DropZoneModeSpeed;
					break;
			}
    }

    /// <summary>
    /// Only the mode changes; speed and timer carry over, so if the timer is already past the new
    /// mode's restore time, a lower speed jumps straight to that mode's maximum.
    /// </summary>
    public void SetSpeedType(EActualSpeedType eType)
    {
        m_eSpeedType = eType;
    }

    public void OnHit()
    {
        switch (m_eSpeedType)
        {
            case EActualSpeedType.RunSpeed: m_fCurrentSpeed = currentMinSpeed; break;
            case EActualSpeedType.FreeFallSpeed: m_fCurrentSpeed = currentMinFallSpeed; break;
            case EActualSpeedType.ZipLineSpeed: m_fCurrentSpeed = currentMinZipSpeed; break;
            // Drop zone falls back to the run minimum, but Update sets it back to DropZoneModeSpeed
            // on the next frame.
            default : m_fCurrentSpeed = currentMinSpeed; break;
        }

        m_fRestoreTimer = 0;
    }

	public float GetCurrentSpeed() {
			// Both bonuses depend on the GlideJump upgrade level being above 0.
			if (MonoSingleton<PlayerUpgradesManager>.Instance.GetUpgradeAmount (Upgrade.EType.GlideJump) > 0) {
					if (MonoSingleton<Player>.Instance.m_playerStates.IsInState ("Jump"))
							return m_fCurrentSpeed + GlideJumpUpgradeIncrement;
					else if (MonoSingleton<Player>.Instance.m_playerStates.IsInState ("Slide"))
							return m_fCurrentSpeed + SlideRollUpgradeIncrement;
			}
			return m_fCurrentSpeed;
	}

	/// <summary>
	/// A multiplier of 1.5 turns a run maximum of 16 into 24.
	/// </summary>
	public void UpdateMaxSpeeds(float multiplier){
		currentMaxSpeed = MaxRunSpeed * multiplier;
		currentMinSpeed = MinRunSpeed * multiplier;

		currentMaxFallSpeed = MaxFreeFallSpeed * multiplier;
		currentMinFallSpeed = MinFreeFallSpeed * multiplier;
          
		currentMaxZipSpeed = MaxZipLineSpeed * multiplier;
		currentMinZipSpeed = MinZipLineSpeed * multiplier;
		
		// Setting the timer to the run restore time makes the next run-mode Update lerp straight
		// to the new maximum instead of rising from the minimum.
		m_fRestoreTimer = RunSpeedRestoreTime;
	}
    
}

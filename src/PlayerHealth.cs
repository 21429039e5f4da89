/*
 * Holds the player's hit points, clamped between 0 and the save slot's maximum, and mirrors
 * changes to the HUD and boss-battle health bars. Poison, once activated, deals damage on a timer
 * until removed or until health reaches 0. Damage applies only when wounds are enabled and
 * tutorial mode is off, while healing ignores both flags.
 */
using UnityEngine;

public class PlayerHealth : MonoSingleton<PlayerHealth>
{ 
    private int m_iHealth;
    public int m_PoisonDamage = 1;
    public float m_PoisonDamageTime = 10;
    public GameObject PoisonFX;
        
    private bool  m_bPoisonActivated = false;
    private float m_fTimer = 0;
    private bool m_bEnableWound;
    private bool m_bTutorialMode;

    /// <summary>
    /// The setter writes directly, with no clamping or health-bar refresh.
    /// </summary>
    public int Health
    {
        get
        {
            return m_iHealth;
        }
        set
        {
            m_iHealth = value;
        }
    }
    
    public bool PoisonActivated
    {
        get
        {
            return m_bPoisonActivated;
        }
    }

    public bool EnableWound
    {
        get
        {
            return m_bEnableWound;
        }
        set
        {
            m_bEnableWound = value;
        }
    }

    public bool TutorialMode
    {
        get
        {
            return m_bTutorialMode;
        }
        set
        {
            m_bTutorialMode = value;
        }
    }

    private void Update()
    {
        if (m_bPoisonActivated)
        {
            // Time accumulates per frame; with the defaults of 10 s and 1 damage, a player at 3
            // health reaches 0 after about 30 s of poison.
            m_fTimer += Time.deltaTime;
            if (m_fTimer >= m_PoisonDamageTime)
            {
                m_fTimer = 0;
                DecreaseHealth(m_PoisonDamage);
                
                // Player is notified on each tick even when DecreaseHealth applies no damage.
                Player.Instance.Poisoned();

                if (m_iHealth == 0)
                {
                    RemovePoison();
                }
            }
        }
    }

    /// <summary>
    /// Ignored while the player is invulnerable; otherwise the tick timer restarts from 0.
    /// </summary>
    public void ActivatePoison()
    {
        if (!MonoSingleton<Player>.Instance.IsInvulnerable)
        {
            m_bPoisonActivated = true;

            m_fTimer = 0;

            if(PoisonFX)
            {
                PoisonFX.SetActive(true);
            }
            if (HudManager.Instance != null)
            {
                HudManager.Instance.StartInventoryButtonFX();
            }
        }
    }

    public void RemovePoison()
    {
        m_bPoisonActivated = false;

        if (PoisonFX)
        {
            PoisonFX.SetActive(false);
        }
    }

    public void IncreaseHealth(int iValue)
    {
        // Zero or negative values are only logged and change nothing.
        if (iValue > 0)
        {
            m_iHealth += iValue;

            // Example: with maximum 6 and health 5, adding 3 gives 8, which is clamped to 6.
            if (m_iHealth > SaveGameManager.Instance.PlayerSlot.MaxHealth)
            {
                m_iHealth = SaveGameManager.Instance.PlayerSlot.MaxHealth;
            }

            if (HudManager.Instance != null)
            {
                HudManager.Instance.PlayerHealthBar.ResetHP(m_iHealth);
            }
            if (MonoSingleton<HudBossBattle>.Instance != null)
            {
                MonoSingleton<HudBossBattle>.Instance.PlayerHealthBar.ResetHP(m_iHealth);
            }
        }
        else
        {
            Debug.LogWarning("Called IncreaseHealth with a negative value! Discarted");
        }
    }

    public void DecreaseHealth(int iValue)
    {
        if (!m_bTutorialMode && m_bEnableWound)
        {
            if (iValue > 0)
            {
                m_iHealth -= iValue;

                if (m_iHealth <= 0)
                {
                    m_iHealth = 0;
                }

                // Only the boss-battle bar is updated during BossBattle; otherwise the main HUD
                // bar is updated.
                if (GameLogic.Instance.IsInState("BossBattle") && MonoSingleton<HudBossBattle>.Instance != null)
                {
                    MonoSingleton<HudBossBattle>.Instance.PlayerHealthBar.ResetHP(m_iHealth);
                }
                else if (HudManager.Instance != null)
                {
                    HudManager.Instance.PlayerHealthBar.ResetHP(m_iHealth);
                }

                // At 2 health or less, outside boss battles, the inventory button is highlighted
                // to prompt using an item.
                if (m_iHealth <= 2)
                {
                    if (!GameLogic.Instance.IsInState("BossBattle") && HudManager.Instance != null)
                    {
                        HudManager.Instance.StartInventoryButtonFX();
                    }
                }
            }
            else
            {
                Debug.LogWarning("Called DecreaseHealth with a negative value! Discarted");
            }
        }
    }
}

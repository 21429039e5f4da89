/*
 * Tracks the player's consumables: inventory counts in m_Consumables and running effects in
 * m_Actives, each mapped to the Time.time at which it started. Populate must run first, because it
 * creates both collections; most other methods use them without a null check. Using an item
 * decrements its count and adds an active entry. It also turns on effect objects and HUD icons,
 * then saves the new count. Update ends timed effects and DropZone mode. The HUD methods show an
 * item only when it is owned and not already active, and health or calm items only while they are
 * below their maximum.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerConsumablesManager : MonoSingleton<PlayerConsumablesManager>
{
	public float DropZoneConsumableLength = 300;
    public GameObject fxRangerShield;
    public GameObject fxRangerWings;
    public GameObject fxCreditMagnet;
    public GameObject fxFxBurst;

    /// <summary>
    /// Value is the Time.time when the consumable became active; entries with a positive Duration
    /// expire from it.
    /// </summary>
    private Dictionary<Consumable, float> m_Actives;
    private List<Consumable> m_Consumables;

	private void Update()
	{
		if (m_Actives == null)
		{
			return;
		}
		
		foreach (KeyValuePair<Consumable, float> activeEntry in m_Actives)
        {
			// Only one entry is removed per frame, because enumeration stops with a return right
			// after the removal, since a dictionary modified during foreach throws on the next
			// step.
			if (activeEntry.Key.Duration > 0)
			{
				// Example: an entry started at 10 s with Duration 20 expires on the first frame
				// after Time.time passes 30.
				if (activeEntry.Value + activeEntry.Key.Duration < Time.time)
				{
					m_Actives.Remove(activeEntry.Key);
					switch (activeEntry.Key.Type)
					{
						case Consumable.EType.CreditMagnet:
							Player.Instance.ActivateConsumableMagnetCollider(false);
							fxCreditMagnet.SetActive(false);
							MonoSingleton<HudManager>.Instance.guiCreditMagnet.SetActive(false);
							PowerUpFxFade();
							break;
					}
					return;
				}
			}
			else if (activeEntry.Key.Type == Consumable.EType.DropZone)
			{
				if (PlayerProgressionManager.Instance.Distance >= Player.Instance.DropZoneLength)
				{
					m_Actives.Remove(activeEntry.Key);
					DeactivateDropZoneMode();
					return;
				}
			}
        }
    }

	/// <summary>
	/// Any running magnet entry is removed first, so calling this again restarts the magnet instead
	/// of stacking entries.
	/// </summary>
	public void AddMagetToList()
	{
        if (IsConsumableActivated(Consumable.EType.CreditMagnet))
        {
			if (m_Actives != null)
			{
				foreach (KeyValuePair<Consumable, float> activeEntry in m_Actives)
				{
					if (activeEntry.Key.Type == Consumable.EType.CreditMagnet)
					{
						m_Actives.Remove(activeEntry.Key);
						break;
					}
				}
			}
        }

        Consumable magnet = new Consumable(Consumable.EType.CreditMagnet, 1, 20);

        int iBoostAmount = PlayerUpgradesManager.Instance.GetUpgradeAmount(Upgrade.EType.MagnetBoost);
		if (iBoostAmount > 0)
		{
			// The MagnetBoost upgrade count multiplies the duration; a count of 3 makes it three
			// times what the constructor set, and 0 leaves it unchanged.
			magnet.Duration = magnet.Duration * iBoostAmount;
		}
		m_Actives.Add(magnet, Time.time);

        Player.Instance.ActivateConsumableMagnetCollider(true);
        fxCreditMagnet.SetActive(true);
        MonoSingleton<HudManager>.Instance.guiCreditMagnet.SetActive(true);
	}

    /// <summary>
    /// Does nothing if a shield is already active, so at most one shield entry exists.
    /// </summary>
    public void AddFenixShield()
    {
        if (IsConsumableActivated(Consumable.EType.FenixShield))
        {
            return;
        }

        Consumable shield = new Consumable(Consumable.EType.FenixShield, 1, 0f);
        m_Actives.Add(shield, Time.time);

        fxRangerShield.SetActive(true);
        MonoSingleton<HudManager>.Instance.guiRangerShield.SetActive(true);
    }

    public void AddFenixWings()
    {
        if (IsConsumableActivated(Consumable.EType.FenixWings))
        {
            return;
        }

        Consumable wings = new Consumable(Consumable.EType.FenixWings, 1, 0f);
        m_Actives.Add(wings, Time.time);
		
		fxRangerWings.SetActive(true);
        MonoSingleton<HudManager>.Instance.guiRangerWings.SetActive(true);
    }

    /// <summary>
    /// Only sets the level rule and player mode; the active entry and saved count are handled by
    /// ActivateConsumable.
    /// </summary>
    public void ActivateDropZoneMode()
    {
		LevelRulesManager.Instance.DropZoneActive = true;
		Player.Instance.ActivateDropZoneMode(true);
    }

	public void DeactivateDropZoneMode()
	{
		Player.Instance.ActivateDropZoneMode(false);
		LevelRulesManager.Instance.DropZoneActive = false;
    }

    /// <summary>
    /// Does nothing while no StoreManager instance exists. Active effects are reset on every call,
    /// but the inventory list is built only on the first call, so later calls do not reload counts
    /// from the profile.
    /// </summary>
    public void Populate(PlayerProfile profile)
    {
        if (StoreManager.Instance == null)
        {
            return;
        }

        if (m_Actives == null)
        {
            m_Actives = new Dictionary<Consumable, float>();
        }
        else
        {
            ResetAllActivated();
        }

        if (m_Consumables == null)
        {
            m_Consumables = new List<Consumable>();

            if (StoreManager.Instance.AreConsumablesAvailable())
            {
				// The store's own Consumable objects are added, with their Amount overwritten from
				// the profile, rather than new copies.
				foreach (Consumable inventoryElement in StoreManager.Instance.m_Consumables)
				{
                    inventoryElement.Amount = profile.GetConsumableAmount(inventoryElement.Type);
					m_Consumables.Add(inventoryElement);

                    // An owned SecondChance is put into the active set at once, so its presence
                    // there means it is available to use.
                    if (inventoryElement.Type == Consumable.EType.SecondChance && inventoryElement.Amount > 0)
                    {
                        m_Actives.Add(inventoryElement, Time.time);
                    }
				}
            }
            else
            {
                // Without store data, one zero-priced entry is created per enum value; only
                // CreditMagnet gets a duration, 40.
                foreach (Consumable.EType eType in System.Enum.GetValues(typeof(Consumable.EType)))
                {
                    float fDuration = 0;
                    if (eType == Consumable.EType.CreditMagnet)
                    {
                        fDuration = 40;
                    }
                    Consumable c = new Consumable(0, 0, eType, 0, fDuration);
                    c.Amount = profile.GetConsumableAmount(eType);
                    m_Consumables.Add(c);

                    if (c.Type == Consumable.EType.SecondChance && c.Amount > 0)
                    {
                        m_Actives.Add(c, Time.time);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only DropZone can be started here; other types log a warning and return before anything is
    /// added to the active set or saved.
    /// </summary>
    public void ActivateConsumable(Consumable.EType eType)
    {
        Consumable inventoryElement = m_Consumables.Find(x => x.Type == eType);

        if (inventoryElement != null && inventoryElement.Amount > 0)
        {
            inventoryElement.Amount--;

            switch (eType)
            {
                case Consumable.EType.DropZone:
                    ActivateDropZoneMode();
                    break;

                default:
                    Debug.LogWarning("ActivateConsumable - Type " + eType + " can't be activated outside the inventary!");
                    return;
            }

            m_Actives.Add(inventoryElement, Time.time);

            SaveGameManager.Instance.PlayerSlot.SetConsumableAmount(eType, inventoryElement.Amount);
            SaveGameManager.Instance.Save();
            // Writes the new count to the save slot, then saves and flushes, in that order, so the
            // use is persisted immediately.
            SaveGameManager.Instance.Flush();
        }
        else
        {
            Debug.LogWarning("ActivateConsumable - Can't activate type " + eType);
        }
    }

	/// <summary>
	/// Used when an item is picked from the HUD inventory; the count is decremented and the HUD
	/// count updated before the effect runs.
	/// </summary>
	public void OnConsumableItemSelected(Consumable.EType eType)
	{
        Consumable inventoryElement = m_Consumables.Find(x => x.Type == eType);

	    if (inventoryElement != null)
	    {
	        inventoryElement.Amount--;
	        MonoSingleton<HudInventory>.Instance.UpdateAmount(eType, inventoryElement.Amount);

	        switch (eType)
	        {
                case Consumable.EType.CreditMagnet:

                    // The magnet is copied so its duration can be boosted without changing the
                    // inventory element's duration.
                    Consumable magnet = new Consumable(inventoryElement.CreditPrice, inventoryElement.JewelPrice, inventoryElement.Type, inventoryElement.Amount, inventoryElement.Duration);
                    int iBoostAmount = PlayerUpgradesManager.Instance.GetUpgradeAmount(Upgrade.EType.MagnetBoost);
                    if (iBoostAmount > 0)
                    {
                        magnet.Duration = inventoryElement.Duration * iBoostAmount;
                    }
                    m_Actives.Add(magnet, Time.time);

	                HideConsumableOnHUD(Consumable.EType.CreditMagnet);
	                Player.Instance.ActivateConsumableMagnetCollider(true);
	                fxCreditMagnet.SetActive(true);
	                MonoSingleton<HudManager>.Instance.guiCreditMagnet.SetActive(true);
	                break;

	            case Consumable.EType.FenixShield:
                    HideConsumableOnHUD(Consumable.EType.FenixShield);
                    // Shield and wings add the inventory element itself as the active key, unlike
                    // the magnet's copy.
                    m_Actives.Add(inventoryElement, Time.time);
	                fxRangerShield.SetActive(true);
	                MonoSingleton<HudManager>.Instance.guiRangerShield.SetActive(true);
	                break;

	            case Consumable.EType.FenixWings:
                    HideConsumableOnHUD(Consumable.EType.FenixWings);
                    m_Actives.Add(inventoryElement, Time.time);
	                fxRangerWings.SetActive(true);
	                MonoSingleton<HudManager>.Instance.guiRangerWings.SetActive(true);
	                break;
					
				case Consumable.EType.HealthGel:
					PlayerHealth.Instance.IncreaseHealth(1);
                    // The gel icon is hidden once health reaches the slot's maximum, since another
                    // gel would add nothing.
                    if (PlayerHealth.Instance.Health >= SaveGameManager.Instance.PlayerSlot.MaxHealth)
                    {
                        HideConsumableOnHUD(Consumable.EType.HealthGel);
                    }
					break;
					
				case Consumable.EType.PsychGel:
					CalmBalance.Instance.IncreaseForPsycheGel();
					MonoSingleton<HudManager>.Instance.UpdateCalmBalance(CalmBalance.Instance.Value);
                    if (CalmBalance.Instance.Value >= CalmBalance.Instance.GetMaxValue())
                    {
                        HideConsumableOnHUD(Consumable.EType.PsychGel);
                    }
					break;

                case Consumable.EType.DropZone:
                    break;

                case Consumable.EType.SecondChance:
                    break;

	            default:
                    Debug.LogWarning("Consumable " + eType + " not implemented!");
	                break;
	        }
            // An item whose count is used up is hidden regardless of the branch above.
            if(inventoryElement.Amount <=0)
            {
                HideConsumableOnHUD(inventoryElement.Type);
            }
			SaveGameManager.Instance.PlayerSlot.SetConsumableAmount(eType, inventoryElement.Amount);
			SaveGameManager.Instance.Save();
			SaveGameManager.Instance.Flush();

            if (RalletecMobileAnalyticsManager.getInstance())
            {
                int chapter;
                int mission;
                AnalyticsHelper.SetChapterAndMission(out chapter, out mission);
                // A chapter or mission of -1 sends no event; chapter 99 is reported as a Marathon
                // event under Chapter_1 instead of a level event.
                if (chapter != -1 && mission != -1)
                {
                    if (chapter != 99)
                    {
                        Debug.Log("Level_Inventory: C_" + chapter + "_Mission_" + mission + ";Consume;" + inventoryElement.ServerId);
                        RalletecMobileAnalyticsManager.getInstance().SendEvent("Level_Inventory", "C_" + chapter + "_Mission_" + mission + ";Consume;" + inventoryElement.ServerId, null, null, null);
                    }
                    else
                    {
                        Debug.Log("Marathon_Inventory;Consume;" + inventoryElement.ServerId);
                        RalletecMobileAnalyticsManager.getInstance().SendEvent("Marathon_Inventory", "Chapter_1;Consume;" + inventoryElement.ServerId, null, null, null);
                    }
                }
            }
        }
        else
        {
	        Debug.LogWarning("OnConsumableItemSelected - Consumable " + eType + " not found!");
	    }
    }

    public void PowerUpFxFade()
    {
        fxFxBurst.particleSystem.Play(); 
    }

    /// <summary>
    /// Blinks an effect toward black during the last six seconds of its duration, then turns it
    /// off. The first three seconds blink slowly and the last three quickly. Example: a duration of
    /// 20 waits 14 s, blinks slowly until 17 s and quickly until 20 s, then deactivates the object.
    /// A duration of 0 or less skips all of this.
    /// </summary>
    public IEnumerator TurnOffConsumableFx(float duration, GameObject fx)
    {
		if (duration > 0) 
		{
			yield return new WaitForSeconds(duration - 6.0f);
			// Named tweens let StopByName end exactly this ping-pong loop before the next phase
			// starts.
			iTween.ColorTo(fx, iTween.Hash(
				"r", 0,
				"g", 0,
				"b", 0,
				"time", 0.5f,
				"looptype", iTween.LoopType.pingPong,
				"name", "fxSlow"
				));
			yield return new WaitForSeconds(3.0f);
			
			iTween.StopByName("fxSlow");
			
			iTween.ColorTo(fx, iTween.Hash(
				"r", 0,
				"g", 0,
				"b", 0,
				"time", 0.1f,
				"looptype", iTween.LoopType.pingPong,
				"name", "fxFast"
				));
			
			yield return new WaitForSeconds(3.0f);
			
			iTween.StopByName("fxFast");
			
			fx.SetActive(false);
		}
		yield return true;
    }
	
	/// <summary>
	/// Linear scan by type, so it works whatever key objects are stored; false before Populate has
	/// created the active set.
	/// </summary>
	public bool IsConsumableActivated(Consumable.EType eType)
	{
		if (m_Actives == null)
		{
			return false;
		}
		foreach (KeyValuePair<Consumable, float> activeEntry in m_Actives)
        {
			if (activeEntry.Key.Type == eType)
			{
				return true;
			}
		}
		return false;
	}
	
	public void ResetAllActivated()
	{
        m_Actives.Clear();
	}
	
	/// <summary>
	/// Removes only the first entry of the given type, then returns before the enumeration
	/// continues over the changed dictionary.
	/// </summary>
	public void RemoveActivated(Consumable.EType eType)
	{
		foreach (KeyValuePair<Consumable, float> activeEntry in m_Actives)
        {
			if (activeEntry.Key.Type == eType)
			{
				m_Actives.Remove(activeEntry.Key);
				return;
			}
		}
	}

    /// <summary>
    /// DropZone and SecondChance are never shown in the HUD inventory. Owned items get their counts
    /// displayed, and unowned ones are hidden with a count of 0.
    /// </summary>
    public void PopulateInventoryHUD()
    {
        MonoSingleton<HudInventory>.Instance.Initialize();

        foreach (Consumable m_Consumable in m_Consumables)
        {
            if(m_Consumable.Type != Consumable.EType.DropZone && m_Consumable.Type != Consumable.EType.SecondChance)
            {
                if (m_Consumable.Amount > 0)
                {
                    switch (m_Consumable.Type)
                    {
                        case Consumable.EType.HealthGel:
                            if (PlayerHealth.Instance.Health < SaveGameManager.Instance.PlayerSlot.MaxHealth)
                            {
                                ShowConsumableOnHUD(Consumable.EType.HealthGel);
                            }
                            else
                            {
                                HideConsumableOnHUD(Consumable.EType.HealthGel);
                            }
                            break;

                        case Consumable.EType.PsychGel:
                            if (CalmBalance.Instance.Value < CalmBalance.Instance.GetMaxValue())
                            {
                                ShowConsumableOnHUD(Consumable.EType.PsychGel);
                            }
                            else
                            {
                                HideConsumableOnHUD(Consumable.EType.PsychGel);
                            }
                            break;

                        default:
                            ShowConsumableOnHUD(m_Consumable.Type);
                            break;
                    }

                    MonoSingleton<HudInventory>.Instance.UpdateAmount(m_Consumable.Type, m_Consumable.Amount);
                }
                else
                {
                    HideConsumableOnHUD(m_Consumable.Type);
                    MonoSingleton<HudInventory>.Instance.UpdateAmount(m_Consumable.Type, 0);
                }
            }
        }

        // Runs after the first pass so that any active magnet, shield or wings stays hidden even
        // if it is owned.
        foreach (KeyValuePair<Consumable, float> category in m_Actives)
        {
            switch (category.Key.Type)
            {
                case Consumable.EType.CreditMagnet:
                    HideConsumableOnHUD(Consumable.EType.CreditMagnet);
                    break;
                case Consumable.EType.FenixShield:
                    HideConsumableOnHUD(Consumable.EType.FenixShield);
                    break;
                case Consumable.EType.FenixWings:
                    HideConsumableOnHUD(Consumable.EType.FenixWings);
                    break;
            }
        }
    }

    /// <summary>
    /// Increments the count and shows the item unless it is already active or its stat is full.
    /// </summary>
    public void BoughtElementInGameShop(Consumable.EType eType)
    {
        Consumable inventoryElement = m_Consumables.Find(x => x.Type == eType);

        if (inventoryElement != null)
        {
            inventoryElement.Amount++;

            if (MonoSingleton<HudInventory>.Instance != null)
            {
                MonoSingleton<HudInventory>.Instance.UpdateAmount(eType, inventoryElement.Amount);
            }

            switch (eType)
            {
                case Consumable.EType.CreditMagnet:

                    if (IsConsumableActivated(Consumable.EType.CreditMagnet))
                    {
                        HideConsumableOnHUD(eType);
                    }
                    else
                    {
                        ShowConsumableOnHUD(eType);
                    }

                    break;

                case Consumable.EType.FenixWings:
                case Consumable.EType.FenixShield:

                    if (IsConsumableActivated(eType))
                    {
                        HideConsumableOnHUD(eType);
                    }
                    else
                    {
                        ShowConsumableOnHUD(eType);
                    }

                    break;

                case Consumable.EType.HealthGel:
                    if (PlayerHealth.Instance.Health >= SaveGameManager.Instance.PlayerSlot.MaxHealth)
                    {
                        HideConsumableOnHUD(eType);
                    }
                    else
                    {
                        ShowConsumableOnHUD(eType);
                    }
                    break;

                case Consumable.EType.PsychGel:
                    if (CalmBalance.Instance.Value >= CalmBalance.Instance.GetMaxValue())
                    {
                        HideConsumableOnHUD(eType);
                    }
                    else
                    {
                        ShowConsumableOnHUD(eType);
                    }
                    break;

                case Consumable.EType.DropZone:
                    break;

                case Consumable.EType.SecondChance:
                    // A bought SecondChance becomes available at once, unless one is already in
                    // the active set.
                    if (!IsConsumableActivated(Consumable.EType.SecondChance))
                    {
                        m_Actives.Add(inventoryElement, Time.time);
                    }
                    break;

                default:
                    Debug.LogWarning("Consumable " + eType + " not managed when bought in the InGameStore!");
                    break;
            }
        }
    }

    /// <summary>
    /// Both HUD helpers do nothing when no HudInventory instance exists, so they can be called
    /// outside levels.
    /// </summary>
    private void ShowConsumableOnHUD(Consumable.EType eType)
    {
        if (MonoSingleton<HudInventory>.Instance != null)
        {
            MonoSingleton<HudInventory>.Instance.ShowElement(eType, true);
        }
    }

    private void HideConsumableOnHUD(Consumable.EType eType)
    {
        if (MonoSingleton<HudInventory>.Instance != null)
        {
            MonoSingleton<HudInventory>.Instance.ShowElement(eType, false);
        }   
    }
}

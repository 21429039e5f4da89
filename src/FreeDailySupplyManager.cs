/*
 * Grants a few random free supplies per playing day, chosen among supply components on this
 * object's children, then saves the profile and shows a crate popup. Initialize must run first: it
 * fills m_DailySupplies with the supplies whose consumable is unlocked and sums their weights into
 * m_iProbabilitySum. CheckForDailySupplies then draws m_NumberOfSupplies distinct entries through
 * the weighted GetRandom, applies each one with UpgradePlayerProfile, and stores them in m_Chosen,
 * which GetDailySupply reads back by index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System; // Random


/// <summary>
/// Class that handles the daily supplies.
/// </summary>

public class FreeDailySupplyManager : MonoSingleton<FreeDailySupplyManager>
{
	/// <summary>
	/// Built once by Initialize; holds only supplies whose consumable is unlocked, each weighted by
	/// its m_Chance.
	/// </summary>
	private List<FreeDailySupply> m_DailySupplies;
	/// <summary>
	/// Supplies granted by the latest draw, in draw order; cleared and refilled on each grant.
	/// </summary>
	private List<FreeDailySupply> m_Chosen;
	public GameObject m_PopUpCrates = null;
	public int m_NumberOfSupplies = 3;
	public int m_MinimumNumberOfUnlockedItems = 4;
	
    /// <summary>
    /// Sum of m_Chance over m_DailySupplies, used as the upper bound of the weighted draw.
    /// </summary>
    private int m_iProbabilitySum;

	/// <summary>
	/// Initialize the manager by collecting the daily supplies among the children
	/// and keeping only those whose consumable is unlocked.
	/// </summary>
	public void Initialize()
	{
		// Because of this check, later calls do nothing, so the list reflects unlock state at the
		// first call only.
		if(m_DailySupplies == null)
		{
			PlayerProfile profil = SaveGameManager.Instance.PlayerSlot;
			m_DailySupplies = new List<FreeDailySupply>();
			FreeDailySupply daily = null;
			m_iProbabilitySum = 0;
			foreach(Transform child in transform)
			{
				daily = child.gameObject.GetComponent<FreeDailySupply>();
				//only Consumable availables must be in DailySupplyManager
				bool bLocked = true;
				switch (daily.m_eType)
				{
				case FreeDailySupply.EType.CreditMagnet:
					bLocked = profil.IsConsumableLocked(Consumable.EType.CreditMagnet);
					break;
				case FreeDailySupply.EType.DropZone:
					bLocked = profil.IsConsumableLocked(Consumable.EType.DropZone);
					break;
				case FreeDailySupply.EType.FenixShield:
					bLocked = profil.IsConsumableLocked(Consumable.EType.FenixShield);
					break;
				case FreeDailySupply.EType.FenixWings:
					bLocked = profil.IsConsumableLocked(Consumable.EType.FenixWings);
					break;
				case FreeDailySupply.EType.HealthGel:
					bLocked = profil.IsConsumableLocked(Consumable.EType.HealthGel);
					break;
				case FreeDailySupply.EType.SecondChance:
					bLocked = profil.IsConsumableLocked(Consumable.EType.SecondChance);
					break;
				case FreeDailySupply.EType.PsychGel:
					bLocked = profil.IsConsumableLocked(Consumable.EType.PsychGel);
					break;
				}
				// A supply is kept when IsConsumableLocked returned false. Types with no case
				// above, such as the credit and jewel packs, leave bLocked true and are never
				// added.
				if(!bLocked)
				{
					m_iProbabilitySum+= daily.m_Chance;
					m_DailySupplies.Add(daily);
				}
			}
		}
		
	}
	
	private FreeDailySupply GetRandom()
	{
		if (m_DailySupplies != null && m_DailySupplies.Count>0)
		{
			var random = new System.Random();
			// Next(sum + 1) gives a target from 0 to the sum inclusive. Example: chances 5, 0, 3
			// give sum 8; targets 0 to 5 return the first supply and 6 to 8 the third, while the
			// zero-chance one is skipped.
			int iTarget = random.Next(m_iProbabilitySum+1);
			int iCurrent = 0;
			foreach(FreeDailySupply daily in m_DailySupplies)
			{
				if(daily.m_Chance == 0)
				{//we dont want to chosen item with zero proba
				 //continue foreach
				}
				else
				{
					iCurrent+= daily.m_Chance;
					if(iCurrent >= iTarget)
					{
						return daily;
					}
						
				}
			}
			// Reached when no nonzero weight reaches the target, for example when every chance is
			// 0, so the sum and the target are both 0.
			return m_DailySupplies[0];
		}
		return null;
	}

		
	/// <summary>
	/// Chooses and grants the daily supplies if a new playing day has started or if forced.
	/// </summary>
	public void CheckForDailySupplies(bool bForce)
	{	
		PlayerProfile profil = SaveGameManager.Instance.PlayerSlot;
		
		// Grants nothing unless enough unlocked supplies exist and DateTimeManager reports a date
		// that is not local.
		if(m_DailySupplies.Count >= m_MinimumNumberOfUnlockedItems &&
			!DateTimeManager.Instance.IsLocalDate)
		{
			// bForce bypasses the new-day check but not the conditions above.
			if(SaveGameManager.Instance.CheckLastPlayingDate() || bForce)
			{
				if(m_Chosen == null)
					m_Chosen = new List<FreeDailySupply>();
				else
					m_Chosen.Clear();
					
				for(int i=0; i<m_NumberOfSupplies; i++)
				{
					FreeDailySupply fds = GetRandom();
					// Redraws until a supply not already chosen comes up, so one grant never gives
					// the same supply twice.
					while(m_Chosen.Contains(fds))
					{
						fds = GetRandom();
					}
					m_Chosen.Add(fds);
					// Each supply is credited as soon as it is drawn; the profile is saved once,
					// after all of them.
					UpgradePlayerProfile(fds, profil);
				}
				
			
				SaveGameManager.Instance.Save();
				// Started by name, so the popup appears two seconds after the grant.
				StartCoroutine("ShopPopUp");
			}
			
		}
	}
	
	public IEnumerator ShopPopUp()
	{
		yield return new WaitForSeconds(2.0f);
		
		m_PopUpCrates.SetActive(true);
	}
	
	
	
	/// <summary>
	/// Gets the daily supply.
	/// </summary>
	/// <returns>The daily supply.</returns>
	public FreeDailySupply GetDailySupply(int i)
	{
		
		// An index outside the latest draw returns null rather than throwing.
		if(i >= 0 && i < m_Chosen.Count)
		{
			return m_Chosen[i];
		}
		else
		return null;
	}
	
	/// <summary>
	/// Adds f.m_Quantity to the matching consumable stock or currency and counts one achievement
	/// event for each supply granted.
	/// </summary>
	private void UpgradePlayerProfile(FreeDailySupply f, PlayerProfile profile)
	{
		Debug.LogWarning("New FreeDaily Supply : " + f.m_eType);
		int iTmp=0;

		if(AchievementManager.Instance != null)
		{
			// Skipped when no AchievementManager instance exists, so the grant still applies.
			AchievementManager.Instance.UpdateAchievement(EAchievementType.Freelancer,EAchievementEvent.DefaultEvent,0,0f);
		}
		
		switch(f.m_eType)
		{
		case FreeDailySupply.EType.CreditMagnet:
			
			
			iTmp = profile.GetConsumableAmount(Consumable.EType.CreditMagnet) + f.m_Quantity;
			profile.SetConsumableAmount(Consumable.EType.CreditMagnet, iTmp);
			break;
		case FreeDailySupply.EType.DropZone:
			iTmp = profile.GetConsumableAmount(Consumable.EType.DropZone) + f.m_Quantity;
			profile.SetConsumableAmount(Consumable.EType.DropZone, iTmp);
			break;
		case FreeDailySupply.EType.FenixShield:
			iTmp = profile.GetConsumableAmount(Consumable.EType.FenixShield) + f.m_Quantity;
			profile.SetConsumableAmount(Consumable.EType.FenixShield, iTmp);
			break;
		case FreeDailySupply.EType.FenixWings:
			iTmp = profile.GetConsumableAmount(Consumable.EType.FenixWings) + f.m_Quantity;
			profile.SetConsumableAmount(Consumable.EType.FenixWings, iTmp);
			break;
		case FreeDailySupply.EType.HealthGel:
			iTmp = profile.GetConsumableAmount(Consumable.EType.HealthGel) + f.m_Quantity;
			profile.SetConsumableAmount(Consumable.EType.HealthGel, iTmp);
			break;
		
		case FreeDailySupply.EType.PsychGel:
			iTmp = profile.GetConsumableAmount(Consumable.EType.PsychGel) + f.m_Quantity;
			profile.SetConsumableAmount(Consumable.EType.PsychGel, iTmp);
			break;
		case FreeDailySupply.EType.SecondChance:
			iTmp = profile.GetConsumableAmount(Consumable.EType.SecondChance) + f.m_Quantity;
			profile.SetConsumableAmount(Consumable.EType.SecondChance, iTmp);
			break;
		// Credit packs raise both the spendable balance and the lifetime total; the jewel pack
		// changes only jewels.
		case FreeDailySupply.EType.BigCreditPack:
			profile.CreditsAmount += f.m_Quantity;
			profile.TotalCreditsCollected += f.m_Quantity;
			break;
		case FreeDailySupply.EType.MediumCreditPack:
			profile.CreditsAmount += f.m_Quantity;
			profile.TotalCreditsCollected += f.m_Quantity;
			break;
		case FreeDailySupply.EType.SmallCreditPack:
			profile.CreditsAmount += f.m_Quantity;
			profile.TotalCreditsCollected += f.m_Quantity;
			break;
		case FreeDailySupply.EType.JewelPack:
			profile.JewelsAmount += f.m_Quantity;
			break;
		}
	}
}

/*
 * Keeps the in-run consumable inventory widgets. Initialize gathers every UIConsumableElement
 * child into a map keyed by its type and disables each one's collider, and ShowElement later
 * toggles those colliders per type. UpdateAmount writes counts into the labels, and the
 * shop-button effect is switched on and off on demand. ShowElement reads the map, so Initialize
 * must run first.
 */
using UnityEngine;
using System.Collections.Generic;

public class HudInventory : MonoSingleton<HudInventory>
{
	/// <summary>
	/// Filled once by Initialize and null until then.
	/// </summary>
	private Dictionary<Consumable.EType, GameObject> m_Consumables;
	
	public UILabel Consumable_Antidote;
	public UILabel Consumable_CreditBooster_1;
	public UILabel Consumable_CreditBooster_2;
	public UILabel Consumable_CreditBooster_3;
	public UILabel Consumable_CreditMagnet_1;
	public UILabel Consumable_CreditMagnet_2;
	public UILabel Consumable_CreditMagnet_3;
	public UILabel Consumable_Fenix_Shield;
	public UILabel Consumable_Fenix_Spikes;
	public UILabel Consumable_Fenix_Wings;
	public UILabel Consumable_Health_Gel;
	public UILabel Consumable_Psych_Gel;
	
	public GameObject m_FXShopButton;

	//------------------------------------------
	public void Initialize()
	{
		// The null check makes repeat calls do nothing, so the child scan runs only once.
		if (m_Consumables == null)
		{
			m_Consumables = new Dictionary<Consumable.EType, GameObject>();
				
			UIConsumableElement[] aElements = GetComponentsInChildren<UIConsumableElement>();
			
			for (int i=0; i<aElements.Length; ++i)
			{
				// Add throws on a duplicate key, so no two child elements may share an m_Type.
				m_Consumables.Add(aElements[i].m_Type, aElements[i].gameObject);
				ShowElement(aElements[i].m_Type, false);
			}
		}
	}

	//------------------------------------------
	public void ShowElement(Consumable.EType eType, bool bStatus)
	{
		if (m_Consumables.ContainsKey(eType) && m_Consumables[eType] != null)
		{
			BoxCollider collider;
            // Only the BoxCollider is toggled, and the element's GameObject stays active. Every
            // registered element must carry a BoxCollider.
            collider = m_Consumables[eType].gameObject.GetComponent<BoxCollider>();
    		collider.enabled = bStatus;
		}
	}

	//------------------------------------------
	public void UpdateAmount(Consumable.EType eType, int iAmount)
	{
		// Only five types map to labels, and any other type leaves every label unchanged. The
		// numbered _2 and _3 labels are not written here.
		switch (eType)
		{
			case Consumable.EType.CreditMagnet:
				Consumable_CreditMagnet_1.text = iAmount.ToString();
			break;
			case Consumable.EType.FenixShield:
				Consumable_Fenix_Shield.text = iAmount.ToString();
			break;
			case Consumable.EType.FenixWings:
				Consumable_Fenix_Wings.text = iAmount.ToString();
			break;
			case Consumable.EType.HealthGel:
				Consumable_Health_Gel.text = iAmount.ToString();
			break;
			case Consumable.EType.PsychGel:
				Consumable_Psych_Gel.text = iAmount.ToString();
			break;
		}			
	}
	
	//------------------------------------------	
	public void ActivateShopButtonFX()
	{
		if( m_FXShopButton != null )
		{
			m_FXShopButton.SetActive(true);
		}
	}
	
	//------------------------------------------	
	public void DeactivateShopButtonFX()
	{
		if( m_FXShopButton != null )
		{
			m_FXShopButton.SetActive(false);
		}	
	}
}

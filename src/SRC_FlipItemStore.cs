/*
 * Flips a store item card on click to reveal its back side, and shows a discount badge when the
 * item is discounted. Input is blocked for a short time during the flip. Discount status comes
 * from StoreManager by element type. The flip style depends on which shop HudShopsManager reports
 * as current. ResetRotation restores the rotation and applies the same visibility that the end of
 * a flip leaves.
 */
using UnityEngine;
using System.Collections;
using com.sellaria;

public class SRC_FlipItemStore : MonoBehaviour {
	
	public GameObject item;
	public float timeFlip;
	public GameObject itemShow;
	public GameObject itemHide;
	
	public UIShopElement shopElementScript;
	
	public GameObject discountShow;
	public GameObject discountHide;

	/// <summary>
	/// Kept from the last click and reused by ResetRotation. It stays false until a click with a
	/// shop element assigned.
	/// </summary>
	private bool m_bHasDiscount = false;

	IEnumerator OnClick() 
	{
		// Clicks are ignored while input is disabled, which also blocks repeat clicks during the
		// flip.
		if( !MonoSingleton<InputManager>.Instance.IsInputDisabled )
		{
			// The block covers half the flip plus a quarter second. For example, timeFlip 1 gives
			// 0.75 seconds.
			float fTimer = timeFlip/2.0f + 0.25f;

			MonoSingleton<InputManager>.Instance.DisableInput( fTimer );

			if(shopElementScript != null)
			{
				m_bHasDiscount = false;

				switch(shopElementScript.m_Type)
				{
				case EStoreElementType.Consumable:
					m_bHasDiscount = MonoSingleton<StoreManager>.Instance.GetConsumable(shopElementScript.m_ConsumableType).OnDiscount;
					break;
				case EStoreElementType.Upgrade:
					// For upgrades, the discount of the next level is used. Only upgrades and gem
					// packs are null-checked.
					Upgrade u = MonoSingleton<StoreManager>.Instance.GetUpgrade(shopElementScript.m_UpgradeType);
					if (u != null)
					{
						m_bHasDiscount = u.GetOnDiscount(u.NextLevel);
					}
					break;
				case EStoreElementType.Premium:
					m_bHasDiscount = MonoSingleton<StoreManager>.Instance.GetPremium(shopElementScript.m_PremiumType).OnDiscount;
					break;
				case EStoreElementType.Unlock:
					m_bHasDiscount = MonoSingleton<StoreManager>.Instance.GetUnlock(shopElementScript.m_UnlockType).OnDiscount;
					break;
				case EStoreElementType.GemsPack:
					GemsPack g = MonoSingleton<StoreManager>.Instance.GetGemsPack(shopElementScript.m_GemsPackType);
					if (g != null)
					{
						m_bHasDiscount = g.OnDiscount;
					}
					break;
				}
			}

			// With the shop type None, nothing flips, but input stays disabled for the computed
			// time.
			if( HudShopsManager.Instance.CurrentShop == HudShopsManager.EShopType.HudMenuShop )
			{
				MonoSingleton<SRC_MainMenu>.Instance.SoundFXCookeryBook.ExecuteRecipe( Recipe.ERecipeName.eMenuDefaultOnClickAudio );
				iTween.RotateAdd(item, iTween.Hash ("y", 180, "time", timeFlip, "easetype", "linear", "ignoretimescale", true));
			
				// In the menu shop, the swap waits for half the flip. At that point the linear
				// 180-degree turn has the card edge-on, so the swap is hidden.
				yield return new WaitForSeconds(timeFlip/2.0f);
			
				NGUITools.SetActive(itemShow, true);
				NGUITools.SetActive(itemHide, false);
				
				// Discount objects are changed only when discounted; otherwise they keep their
				// current state.
				if(m_bHasDiscount)
				{
					if(discountShow)
					{
						NGUITools.SetActive(discountShow, true);
					}
					if(discountHide)
					{
						NGUITools.SetActive(discountHide, false);
					}
				}
			}
			else if( HudShopsManager.Instance.CurrentShop == HudShopsManager.EShopType.HudInGameShop )
			{
				// In the in-game shop, there is no click sound and no wait, so the sides swap as
				// soon as the rotation starts.
				iTween.RotateAdd(item, iTween.Hash("y", 180, "time", timeFlip, "easetype", "linear", "ignoretimescale", true));
				
				NGUITools.SetActive(itemShow, true);
				NGUITools.SetActive(itemHide, false);
				
				if(m_bHasDiscount)
				{
					if(discountShow)
					{
						NGUITools.SetActive(discountShow, true);
					}
					if(discountHide)
					{
						NGUITools.SetActive(discountHide, false);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Uses the discount result from the last click.
	/// </summary>
	public void ResetRotation()
	{
		item.transform.localRotation = new Quaternion(0,0,0,0); 
		NGUITools.SetActive(itemHide, false);
		NGUITools.SetActive(itemShow, true);
		
		if(m_bHasDiscount)
		{
			if(discountShow)
			{
				NGUITools.SetActive(discountShow, true);
			}
			if(discountHide)
			{
				NGUITools.SetActive(discountHide, false);
			}
		}
	}
}

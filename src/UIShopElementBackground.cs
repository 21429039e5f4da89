/*
 * Holds the discount badge and its label, which UIShopElement.SetDiscounted shows or hides.
 */
using UnityEngine;

public class UIShopElementBackground : MonoBehaviour {
	
	public GameObject m_Discount;

	public UILabel m_DiscountLabel;
}

/*
 * Shows the player's credits or jewels balance, chosen by m_Currency, in the UILabel on the same
 * object. It refreshes whenever the object is enabled and whenever another script calls
 * UpdateBalance.
 */
using UnityEngine;


public class SRC_PlayerBalance: MonoBehaviour
{
	public enum ECurrency
	{
		Credits,
		Jewels
	};

	public ECurrency m_Currency;

	// =====================================================================
	// Unity-methods

	void OnEnable()
	{
		UpdateBalance();
	}

	// =====================================================================
	// Public methods

	public void UpdateBalance()
	{
		PlayerProfile player = SaveGameManager.Instance.PlayerSlot;
		UILabel label = GetComponent<UILabel>();
		if( label != null )
		{
			switch( m_Currency )
			{
				case ECurrency.Credits:
					label.text = player.CreditsAmount.ToString();
					break;
				case ECurrency.Jewels:
					label.text = player.JewelsAmount.ToString();
					break;
				
				// Reached only for a value outside the two defined currencies, and shows a dash.
				default:
					label.text = "-";
					break;
			}
		}
	}
}

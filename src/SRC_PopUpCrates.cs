/*
 * Fills the crates popup on Start, writing one quantity, sprite and localized name per daily
 * supply. All three arrays are indexed by supply number, so each needs at least m_NumberOfSupplies
 * entries.
 */
using UnityEngine;

/* 
 * SRC_PopUpCrates.cs
 * ------------------------
 * Popup that displays the crates
 */
public class SRC_PopUpCrates : MonoSingleton<SRC_PopUpCrates>
{
	public UISprite[] m_ItemSprites;
	public UILabel[] m_QuantityLabels;
	public UILocalize[] m_NameLabels;

	void Start()
	{
		for( int i = 0; i < MonoSingleton<FreeDailySupplyManager>.Instance.m_NumberOfSupplies; ++i )
		{
			FreeDailySupply currentSupply = MonoSingleton<FreeDailySupplyManager>.Instance.GetDailySupply( i );

			m_QuantityLabels[i].text = currentSupply.m_Quantity.ToString();
			m_ItemSprites[i].spriteName = currentSupply.m_SpriteIconName;
			// MarkAsChanged makes the sprite redraw with the new name.
			m_ItemSprites[i].MarkAsChanged();
			m_NameLabels[i].key = currentSupply.m_LocalizerKey ;
			m_NameLabels[i].Localize();
		}
	}
}

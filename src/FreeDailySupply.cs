using UnityEngine;

/// <summary>
/// One daily supply, set on a child of FreeDailySupplyManager: what it grants, how much, its
/// weight in the daily draw, and the icon and text the crates popup shows.
/// </summary>
public class FreeDailySupply : MonoBehaviour
{
	public enum EType
	{
		CreditMagnet,
		FenixWings,
		FenixShield,
		HealthGel,
		DropZone,
		SecondChance,
		PsychGel,
		BigCreditPack,
		MediumCreditPack,
		SmallCreditPack,
		JewelPack
	}

	public EType m_eType;
	public int m_Chance;
	public int m_Quantity;
	public string m_SpriteIconName;
	public string m_LocalizerKey;
}

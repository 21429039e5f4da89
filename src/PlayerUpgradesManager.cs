/*
 * On the first Populate call with a store present, sets each store upgrade's level from the
 * profile and keeps those above level 0; later calls change nothing. GetUpgradeAmount returns the
 * first matching upgrade's level, or 0 when nothing matches or no list exists.
 */
using System.Collections.Generic;

public class PlayerUpgradesManager : MonoSingleton<PlayerUpgradesManager> {

	List<Upgrade> m_Upgrades;
	public float DropZoneUpgrade1Length = 50;
	public float DropZoneUpgrade2Length = 100;

	public void Populate(PlayerProfile profile) {
		if (StoreManager.Instance == null) {
			return;
		}
		if (m_Upgrades == null) {
			m_Upgrades = new List<Upgrade>();
			foreach (Upgrade upgrade in StoreManager.Instance.m_Upgrades) {
				int level = profile.GetUpgradeLevel (upgrade.Type);
				
				upgrade.SetLevelFromInt (level);
				if (level > 0)
					m_Upgrades.Add (upgrade);
			}
		}
	}

	public int GetUpgradeAmount(Upgrade.EType eType) {
		if (m_Upgrades != null) {
			foreach (Upgrade upgrade in m_Upgrades) {
				if (upgrade.Type == eType)
					return upgrade.CurrentLevelAsInt;
			}
		}	
		return 0;
	}
}

/*
 * Chooses the player's armor look each frame and cross-fades it on the first material of the
 * target renderer. Health at or below a threshold picks health armor, and any registered enemy
 * within range picks danger armor. Otherwise the normal armor is used. Enemies are registered
 * through AddEnemy and RemoveEnemy, keyed by instance ID. SwitchArmor resets the blend to 0, and
 * UpdateFade raises it: the current armor's shader multiplier gets the blend and the previous
 * armor's gets one minus it. Nothing is checked or blended while the DropZone consumable is
 * active.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerArmor : MonoSingleton<PlayerArmor> 
{
    public enum EArmorType
    {
        eNormalArmor,

        eDangerArmor,

        eHealthArmor,

        eMaxArmor

    }

    /// <summary>
    /// Blend units gained per second: 1 fades in about one second, 2 in about half a second.
    /// </summary>
    public float FadeTimeConstant = 1.0f;
    public int HealthPointsForChangingArmour = 4;
    public float EnemyMinDistanceForChangingArmour = 50.0f;
    public SkinnedMeshRenderer m_TargetRenderer;

    private float m_fAlpha = 1.0f;
    private Material m_Material;
    private EArmorType m_eCurrentArmor;
    /// <summary>
    /// Armor being faded out; its multiplier gets one minus the blend.
    /// </summary>
    private EArmorType m_ePreviousArmor;
	private Dictionary<int, GameObject> m_Enemies;

    /// <summary>
    /// Reuses the enemy map if it already exists, so enemies added before Start are kept.
    /// </summary>
    void Start() 
	{
        if (m_Enemies == null) 
		{
			m_Enemies = new Dictionary<int,GameObject>();
		}
				
        if (m_TargetRenderer == null)
        {
            Debug.LogError("PlayerArmor: Target Renderer is null!");
        }
        
		Material[] materials = m_TargetRenderer.materials;
		m_Material = materials[0];

        m_eCurrentArmor = EArmorType.eNormalArmor;
        m_ePreviousArmor = m_eCurrentArmor;
        m_fAlpha = 1.0f;
    }

    private void SwitchArmor(EArmorType eType)
    {
        if (m_eCurrentArmor != eType)
        {
            // A switch during an unfinished fade leaves the old previous armor unfaded, so its
            // multiplier is zeroed unless it is the armor being switched back to.
            if (m_fAlpha < 1.0f && m_ePreviousArmor != eType)
            {
                SetArmorMultiplier(m_ePreviousArmor, 0.0f);
            }
            m_ePreviousArmor = m_eCurrentArmor;
            m_eCurrentArmor = eType;
            // Restarts the blend so UpdateFade fades the new armor in from 0.
            m_fAlpha = 0.0f;

            CookeryBook book = CookeryLibrary.Instance.GetBook("Player");
            if (book)
            {
                book.ExecuteRecipe(Recipe.ERecipeName.ePlayerChangeArmor);
            }
        }
    }

    /// <summary>
    /// Normal armor has no multiplier, so passing it changes nothing.
    /// </summary>
    private void SetArmorMultiplier(EArmorType eType, float fValue)
    {
        if (eType == EArmorType.eHealthArmor)
        {
            m_Material.SetFloat("_MultiplierA", fValue);
        }
        else if (eType == EArmorType.eDangerArmor)
        {
            m_Material.SetFloat("_MultiplierB", fValue);
        }
    }
	
	void Update () 
	{
        if (!MonoSingleton<PlayerConsumablesManager>.Instance.IsConsumableActivated(Consumable.EType.DropZone))
        {
            // Health is checked before danger, and danger armor only replaces normal armor, so
            // health armor wins when both apply.
            CheckHealthArmor();
            CheckDangerArmor();
            UpdateFade();
        }
    }

    public void AddEnemy(GameObject obj)
    {
		if (m_Enemies == null)
		{
			m_Enemies = new Dictionary<int, GameObject>();
		}
		if (!m_Enemies.ContainsKey(obj.GetInstanceID())) 
		{
			m_Enemies.Add(obj.GetInstanceID(), obj);
		}
    }

    public void RemoveEnemy(int iObjectID)
    {
        if (m_Enemies.ContainsKey(iObjectID))
        {
            m_Enemies.Remove(iObjectID);
        }
        else
        {
            Debug.LogWarning("PlayerArmor - Trying to remove an enemy that is not in the enemy list! ID is: " + iObjectID);
        }
    }

    private void CheckHealthArmor()
    {
		// With the threshold of 4, health 4 switches to health armor and health 5 switches back to
		// normal.
		if (MonoSingleton<PlayerHealth>.Instance.Health <= HealthPointsForChangingArmour && m_eCurrentArmor != EArmorType.eHealthArmor)
		{
			SwitchArmor(EArmorType.eHealthArmor);
		}
		else if (MonoSingleton<PlayerHealth>.Instance.Health > HealthPointsForChangingArmour && m_eCurrentArmor == EArmorType.eHealthArmor)
		{
			SwitchArmor(EArmorType.eNormalArmor);
		}
    }

    private void CheckDangerArmor()
    {
        bool bEnemyTooClose = false;

		if (m_Enemies.Count > 0)
		{
			float fDistance = 0.0f;
			foreach(KeyValuePair<int, GameObject> enemy in m_Enemies)
			{
				fDistance = Vector3.Distance(enemy.Value.transform.position, Player.Instance.transform.position);
				// Inclusive range: an enemy at exactly the configured distance counts as too
				// close.
				if (fDistance <= EnemyMinDistanceForChangingArmour)
				{
					bEnemyTooClose = true;
				}
			}
		}
        
		if (bEnemyTooClose)
        {
			if (m_eCurrentArmor == EArmorType.eNormalArmor)
			{
				SwitchArmor(EArmorType.eDangerArmor);
			}
        }
        else
        {
            if (m_eCurrentArmor == EArmorType.eDangerArmor)
            {
                SwitchArmor(EArmorType.eNormalArmor);
            }
        }
    }

    private void UpdateFade()
    {
		if (m_fAlpha < 1.0f)
		{
			// Update time
			m_fAlpha += Time.deltaTime * FadeTimeConstant;
			// Clamped so the final frame writes exactly 1 and the fade stops on later frames.
			if (m_fAlpha >= 1.0f)
			{
				m_fAlpha = 1.0f;
			}

			// Blend
			switch (m_eCurrentArmor)
			{
				case EArmorType.eNormalArmor:
					break;

				case EArmorType.eHealthArmor:
					m_Material.SetFloat("_MultiplierA", m_fAlpha);
					break;

				case EArmorType.eDangerArmor:
					m_Material.SetFloat("_MultiplierB", m_fAlpha);
					break;
			}

			switch (m_ePreviousArmor)
			{
				case EArmorType.eNormalArmor:
					break;
					
				case EArmorType.eHealthArmor:
					m_Material.SetFloat("_MultiplierA", 1.0f - m_fAlpha);
					break;

				case EArmorType.eDangerArmor:
					m_Material.SetFloat("_MultiplierB", 1.0f - m_fAlpha);
					break;
			}
		}
	}
}

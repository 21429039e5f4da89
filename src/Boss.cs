/*
 * A singleton boss that caches its state machine component and starts at full health. Spawn
 * attaches it under a given parent at a configured local pose.
 */
using UnityEngine;

public class Boss : MonoSingleton<Boss>
{
	[HideInInspector]
    public BossMechanimBehaviour m_BossFSM;
	public GameObject onHitFx;
    /// <summary>
    /// Set to m_MaxHealth in Start, so it holds 0 until Start runs.
    /// </summary>
    public int m_health
    {
        get;
        set;
    }
    public int m_MaxHealth = 9;
    public int m_FullCalmBalanceHealthReducer = 1;

    public Vector3 m_SpawnPosition = new Vector3(0f, 0f, 0f);
    public Vector3 m_SpawnRotation = new Vector3(0f, 0f, 0f);
	
	// Use this for initialization
	void Start ()
    {
        m_BossFSM = GetComponent<BossMechanimBehaviour>();
        m_health = m_MaxHealth;
	}
    
    public void Spawn(GameObject parent)
    {
        transform.parent = parent.transform;
        transform.position = Vector3.zero;
        // Rotation and position are set in local space, so the spawn pose is relative to the
        // parent passed in.
        transform.localRotation = Quaternion.Euler(m_SpawnRotation.x, m_SpawnRotation.y, m_SpawnRotation.z);
        transform.localPosition = m_SpawnPosition;
    }
}

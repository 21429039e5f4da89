/*
 * Forwards this collider's trigger enter and exit to the Player, tagged with m_TriggerId.
 */
using UnityEngine;

public class PlayerTriggerHandler : MonoBehaviour
{
	public int m_TriggerId;

	void OnTriggerEnter (Collider other)
	{
		Player.Instance.HandleEnterTrigger (m_TriggerId, other);
	}

	void OnTriggerExit (Collider other)
	{	
		Player.Instance.HandleExitTrigger (m_TriggerId, other);
	}
}

/*
 * Each frame, places this object at the player's position plus offset. Height is taken from the
 * player's parent, except in jumping, wall-running or sliding states.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour {

	public Vector3 offset;
	public CharacterController player;
	public float yAdjust;

	void Start () {
	
	}

	void Update() {

		// Example: a parent y of 0, an offset.y of 2 and a yAdjust of 0.5 give a y of 1.5 during
		// normal running.
		Vector3 newPosition = new Vector3 (player.transform.position.x + offset.x, 
		                                   player.transform.parent.transform.position.y + offset.y - yAdjust, 
		                                   player.transform.position.z + offset.z);

		if(MonoSingleton<Player>.Instance.m_playerStates.IsInState ("Jump") ||
		   MonoSingleton<Player>.Instance.m_playerStates.IsInState ("WallRun") ||
		   MonoSingleton<Player>.Instance.m_playerStates.IsInState ("Slide") ||
		   MonoSingleton<Player>.Instance.m_playerStates.IsInState ("ActionSequence_Jump") ||
		   MonoSingleton<Player>.Instance.m_playerStates.IsInState ("ActionSequence_Slide") ) {
			// In these states the height tracks the player itself and offset.y is dropped; a
			// jumping player at y 3 gives 2.5.
			newPosition.y = player.transform.position.y - yAdjust;
		}

		transform.position = newPosition;

	}

}

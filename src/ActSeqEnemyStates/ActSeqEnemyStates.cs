/*
 * Lifecycle states of an action-sequence enemy; each state fetches the object's ActionSeqEnemy in
 * Enter and acts on it. Idle switches the phases off and hides the enemy. Entering starts at the
 * entering side offset, activates the first phase and registers the enemy with PlayerArmor, then
 * requests Fighting once the offset is within 0.05 of the target. Fighting starts the next phase
 * whenever the current one stops running. Exiting retargets to the exit offset, requests Idle on
 * arrival and unregisters the enemy when it leaves.
 */
using UnityEngine;
using BaseStates;

namespace ActSeqEnemyStates
{
	public class Idle : BaseState
	{
		private ActionSeqEnemy m_enemy;

		public override string GetName()
		{
			return "Idle";
		}
		
		
		public override void Enter(GameObject obj)
		{
			Debug.Log("ActionSeqEnemyState Enter State " + GetName());
			
			// Each state fetches its reference in Enter, so its Update and Exit depend on Enter
			// having run first.
			m_enemy = obj.GetComponent<ActionSeqEnemy>();
			
			// Desactivate phases
			m_enemy.DeactivatePhases();
			
			// Desactivate this gameobject
			obj.SetActive(false);
		}
		
		
		public override void Update(GameObject obj)
		{
		}
		
		
		public override void Exit(GameObject obj)
		{
			Debug.Log("ActionSeqEnemyState Exit State " + GetName());
		}
	}
	
	public class Entering : BaseState
	{
		private ActionSeqEnemy m_enemy;
		
		public override string GetName()
		{
			return "Entering";
		}
		
		
		public override void Enter(GameObject obj)
		{
			Debug.Log("ActionSeqEnemyState Enter State " + GetName());
			
			m_enemy = obj.GetComponent<ActionSeqEnemy>();
		
			// Setup target offset
			m_enemy.SideOffset = m_enemy.EnteringSideOffset;

			// Activate 1st phase
			m_enemy.SetNextPhase();
			
			// Add Enemy to List
			MonoSingleton<PlayerArmor>.Instance.AddEnemy(m_enemy.gameObject);
		}
		
		public override void Update(GameObject obj)
		{
			float dist = Vector3.Distance(m_enemy.SideOffset, m_enemy.TargetSideOffset);

			// Example: a SideOffset of (0,0,0.03) against a target of (0,0,0) gives 0.03, which is
			// under 0.05, so Fighting is requested; the swap happens after this Update returns.
			if(dist < 0.05f)
			{
				m_enemy.SetNextState("Fighting");
			}
		}
		
		
		public override void Exit(GameObject obj)
		{
			Debug.Log("ActionSeqEnemyState Exit State " + GetName());
		}
	}
	
	public class Fighting : BaseState
	{
		private ActionSeqEnemy m_enemy;
		
		public override string GetName()
		{
			return "Fighting";
		}
		
		
		public override void Enter(GameObject obj)
		{
			Debug.Log("ActionSeqEnemyState Enter State " + GetName());
			
			m_enemy = obj.GetComponent<ActionSeqEnemy>();
		}
		
		
		public override void Update(GameObject obj)
		{
			// This is polled every update, so the next phase is set as soon as the current one
			// reports that it is not running.
			if(!m_enemy.GetCurrentPhase().Running)
			{
				m_enemy.SetNextPhase();
			}
		}
		
		
		public override void Exit(GameObject obj)
		{
			Debug.Log("ActionSeqEnemyState Exit State " + GetName());
		}
	}
	
	public class Exiting : BaseState
	{
		private ActionSeqEnemy m_enemy;
		
		public override string GetName()
		{
			return "Exiting";
		}
		
		
		public override void Enter(GameObject obj)
		{
			Debug.Log("ActionSeqEnemyState Enter State " + GetName());

			m_enemy = obj.GetComponent<ActionSeqEnemy>();

			// Setup target offset
			m_enemy.TargetSideOffset = m_enemy.ExitingSideOffset;
		}
		
		
		public override void Update(GameObject obj)
		{
			float dist = Vector3.Distance(m_enemy.SideOffset, m_enemy.TargetSideOffset);
			
			if(dist < 0.05f)
			{
				m_enemy.SetNextState("Idle");
			}
		}
		
		
		public override void Exit(GameObject obj)
		{
			Debug.Log("ActionSeqEnemyState Exit State " + GetName());
			
			// Remove Enemy from List
			MonoSingleton<PlayerArmor>.Instance.RemoveEnemy(m_enemy.gameObject.GetInstanceID());
		}
	}

}

/*
 * Finite-state machine for ActionSeqEnemy that permits only the cycle Idle, Entering, Fighting,
 * Exiting, Idle.
 */
using UnityEngine;
using BaseStates;

public class ActionSeqEnemyStates
{
	private BaseState m_currentState;
	private BaseState m_nextState;
	private ActionSeqEnemy m_ActionSeqEnemy;

	public ActionSeqEnemyStates(ActionSeqEnemy enemy)
	{
		m_ActionSeqEnemy = enemy;

		// The machine starts in Idle and enters it at once, so the enemy object is hidden as soon
		// as the machine is built.
		m_currentState = new ActSeqEnemyStates.Idle();
		m_currentState.Enter(m_ActionSeqEnemy.gameObject);
	}
	
	
	public BaseState CurrentState
	{
		get { return m_currentState; }
	}
	
	
	public void Update()
	{
		// Update variables
		m_currentState.Update(m_ActionSeqEnemy.gameObject);
		
		
		// SetNextState
		if(m_nextState != null)
		{
			// A transition requested before or during the state's Update is applied here in the
			// same call. The old state's Exit runs before the new state's Enter, and the new
			// state's Update first runs on the next call.
			m_currentState.Exit(m_ActionSeqEnemy.gameObject);
			m_currentState = m_nextState;
			m_currentState.Enter(m_ActionSeqEnemy.gameObject);
			m_nextState = null;
		}
	}

	public void SetNextState(string nextState)
	{
		// Requests are checked against the current state, not a pending one. An invalid name logs
		// an error and leaves any pending request in place, and a later valid request replaces an
		// earlier one.
		if(m_currentState.GetName() == "Idle")
		{
			if(nextState == "Entering")
			{
				m_nextState = new ActSeqEnemyStates.Entering();
			}
			else
			{
				Debug.LogError("Invalid state from " + m_currentState.GetName() + " - Next state is " + nextState);
			}
		}
		else if(m_currentState.GetName() == "Entering")
		{
			if(nextState == "Fighting")
			{
				m_nextState = new ActSeqEnemyStates.Fighting();
			}
			else
			{
				Debug.LogError("Invalid state from " + m_currentState.GetName() + " - Next state is " + nextState);
			}
		}
		else if(m_currentState.GetName() == "Fighting")
		{
			if(nextState == "Exiting")
			{
				m_nextState = new ActSeqEnemyStates.Exiting();
			}
			else
			{
				Debug.LogError("Invalid state from " + m_currentState.GetName() + " - Next state is " + nextState);
			}
		}
		else if(m_currentState.GetName() == "Exiting")
		{
			if(nextState == "Idle")
			{
				m_nextState = new ActSeqEnemyStates.Idle();
			}
			else
			{
				Debug.LogError("Invalid state from " + m_currentState.GetName() + " - Next state is " + nextState);
			}
		}
	}

	public string GetCurrentStateName()
	{
		return m_currentState.GetName();
	}

	public bool IsInState(string name)
	{
		return (GetCurrentStateName() == name);
	}
}

/*
 * Finite-state machine for Projectile that permits only the cycle Idle, Launch, Flying, Explose,
 * Idle, and logs a warning for any other request. SetNextState only records a pending state.
 * Update runs the current state, then, if a state is pending, calls Exit, swaps the states and
 * calls Enter.
 */
using UnityEngine;
using BaseStates;

public class ProjectileStates
{
	private BaseState m_currentState;
	private BaseState m_nextState;
	private Projectile m_Projectile;
	
	public ProjectileStates(Projectile p)
	{
		m_Projectile = p;
		
		m_currentState = new ProjStates.Idle();
		// Entering Idle at construction hides the projectile right away.
		m_currentState.Enter(m_Projectile.gameObject);
	}
	
	
	public BaseState CurrentState
	{
		get { return m_currentState; }
	}
	
	
	public void Update()
	{
		// Update variables
		m_currentState.Update(m_Projectile.gameObject);
		
		
		// SetNextState
		if(m_nextState != null)
		{
			// The swap follows the current state's Update, so a state that requests the next one
			// in its Update is replaced within the same call. The new state's Update first runs on
			// the next call.
			m_currentState.Exit(m_Projectile.gameObject);
			m_currentState = m_nextState;
			m_currentState.Enter(m_Projectile.gameObject);
			m_nextState = null;
		}
	}

	public void SetNextState(string nextState)
	{
		// Requests are checked against the current state only. A second valid request before
		// Update replaces the first, and an invalid one leaves any pending state in place.
		if(m_currentState.GetName() == "Idle")
		{
			if(nextState == "Launch")
			{
				m_nextState = new ProjStates.Launch();
			}
			else
			{
				Debug.LogWarning("Invalid state from " + m_currentState.GetName() + " - Next state is " + nextState);
			}
		}
		else if(m_currentState.GetName() == "Launch")
		{
			if(nextState == "Flying")
			{
				m_nextState = new ProjStates.Flying();
			}
			else
			{
				Debug.LogWarning("Invalid state from " + m_currentState.GetName() + " - Next state is " + nextState);
			}
		}
		else if(m_currentState.GetName() == "Flying")
		{
			if(nextState == "Explose")
			{
				m_nextState = new ProjStates.Explose();
			}
			else
			{
				Debug.LogWarning("Invalid state from " + m_currentState.GetName() + " - Next state is " + nextState);
			}
		}
		else if(m_currentState.GetName() == "Explose")
		{
			if(nextState == "Idle")
			{
				m_nextState = new ProjStates.Idle();
			}
			else
			{
				Debug.LogWarning("Invalid state from " + m_currentState.GetName() + " - Next state is " + nextState);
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

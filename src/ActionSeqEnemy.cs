/*
 * Runs an enemy that goes along with the player through an action sequence as a series of child
 * phases. Start gathers the child ActionSeqEnemyPhase components into a queue, deactivates them
 * and builds the state machine. The queue is ordered by NaturalStringComparer on the phase names,
 * or shuffled when m_random is set. SetNextPhase takes the head of the queue, activates it and
 * adopts its offset as the target. Outside "Idle", Update eases the side offset toward that target
 * and pins the parent pivot to the player's spline point. An optional Ursa object advances along
 * the player's forward direction up to a distance cap, and retreats while m_ursaForward is false.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ActionSeqEnemy : MonoSingleton<ActionSeqEnemy> 
{
	public Vector3 EnteringSideOffset = new Vector3(0,0,0);
	public Vector3 ExitingSideOffset = new Vector3(0,0,0);

	public bool m_random = false;

	public bool m_isUrsa = false;
	public float m_ursaSpeed = 1;
	public float m_ursaSpeedBackwards = 3;
	public float m_maxUrsaDistance = 10;
	[HideInInspector]
	public bool m_ursaForward = true;
	public GameObject UrsaGO = null;

	/// <summary>
	/// Distance UrsaGO has travelled along its steps: it grows while advancing and shrinks while
	/// retreating, and reaching zero or less switches it back to advancing.
	/// </summary>
	private float m_ursaDistance = 0;

	private float m_currentPathLength = 0;
	public float CurrentPathLength
	{
		get { return m_currentPathLength; }
	}

	private Vector3 m_sideOffset = new Vector3(0,0,0);
	public Vector3 SideOffset
	{
		get { return m_sideOffset; }
		set { m_sideOffset = value; }
	}

	private Vector3 m_targetSideOffset = new Vector3(0,0,0);
	public Vector3 TargetSideOffset
	{
		get { return m_targetSideOffset; }
		set { m_targetSideOffset = value; }
	}

	ActionSeqEnemyStates m_FSM;
	/// <summary>
	/// Keyed by phase GameObject name and used only to order the phases when m_random is false.
	/// </summary>
	private SortedList<string,ActionSeqEnemyPhase> m_phasesSortedList;
	/// <summary>
	/// Queue of phases still to play: SetNextPhase consumes index 0 and refills the queue through
	/// InitLists once it is empty.
	/// </summary>
	private List<ActionSeqEnemyPhase> m_phasesList;

	ActionSeqEnemyPhase m_currentPhase = null;

	private Player m_player = null;
	public Player MyPlayer
	{
		get{return m_player;}
	}

	void Start () 
	{
		InitLists();
		// Must follow InitLists, because DeactivatePhases walks m_phasesList.
		DeactivatePhases();
		m_FSM = new ActionSeqEnemyStates(this);
		// Requires an object tagged "Player" carrying a Player component; otherwise this line
		// throws.
		m_player = (Player) GameObject.FindWithTag("Player").GetComponent<Player>();
	}


	void InitLists()
	{
		m_phasesList = new List<ActionSeqEnemyPhase>();
		ActionSeqEnemyPhase phase = null;
		if(!m_random)
		{
		m_phasesSortedList = new SortedList<string,ActionSeqEnemyPhase>(new NaturalStringComparer());

		foreach (Transform child in this.transform )
		{
			phase = child.gameObject.GetComponent<ActionSeqEnemyPhase>();
			if (phase != null)
			{
				try
				{
					// SortedList.Add throws on a duplicate key, so only the first phase with a
					// given name is kept and later ones are logged and skipped.
					m_phasesSortedList.Add(phase.name, phase);
				}
				catch
				{
					Debug.LogError("Repeated phase " + phase.name);
					continue;
				}
			}
		}

		foreach(KeyValuePair<string,ActionSeqEnemyPhase> kvp in m_phasesSortedList)
		{
			m_phasesList.Add(kvp.Value);
		}
		}
		else
		{
			foreach (Transform child in this.transform )
			{
				phase = child.gameObject.GetComponent<ActionSeqEnemyPhase>();
				if (phase != null)
				{
					m_phasesList.Add(phase);
				}
			}
			// In-place Fisher–Yates shuffle from ExtensionList, so each refill gets a new random
			// order.
			m_phasesList.Shuffle();
		}
	}

	void Update()
	{
		if (m_FSM == null)
		  	return;
		
		m_FSM.Update();

		// if we just entered or are exiting, lerp side offset
		if (!m_FSM.IsInState("Idle"))
		{
			// LerpOffset reads m_currentPhase, so SetNextPhase must have run before the FSM leaves
			// "Idle".
			LerpOffset();
			UpdatePivotPos();
		}
		if(m_isUrsa)
		{
			if(m_ursaForward)
			{
				Vector3 step = MonoSingleton<Player>.Instance.playerForward * m_ursaSpeed * Time.deltaTime;
				// The distance is checked before stepping, so the last advance can overshoot
				// m_maxUrsaDistance by up to one frame's step.
				if(m_ursaDistance < m_maxUrsaDistance)
				{
					m_ursaDistance += step.magnitude;
					UrsaGO.transform.localPosition += step;
				}
			}
			else
			{
				Vector3 step = MonoSingleton<Player>.Instance.playerForward * m_ursaSpeedBackwards * Time.deltaTime;
				m_ursaDistance -= step.magnitude;
				UrsaGO.transform.localPosition -= step;
				if(m_ursaDistance <= 0)
					m_ursaForward = true;
			}
		}
	}
	
	void UpdatePivotPos()
	{

		// The parent acts as a pivot on the player's spline point with the player's rotation, and
		// this object sits at m_sideOffset inside that frame.
		transform.parent.position = MonoSingleton<Player>.Instance.m_currentSplinePos;
		transform.parent.rotation = m_player.transform.rotation;
		transform.localPosition = m_sideOffset;
	}

	public void LerpOffset()
	{
		// Exponential ease: each frame closes deltaTime*m_EntrySpeed of the remaining gap. At 60
		// fps with speed 3, 5% of the gap closes per frame. Lerp clamps its factor at 1, so very
		// high speeds snap to the target.
		m_sideOffset = Vector3.Lerp(m_sideOffset, m_targetSideOffset, Time.deltaTime * m_currentPhase.m_EntrySpeed );
	}
	
	public void Enter()
	{
		// Activated first because Update, and so the FSM tick that handles "Entering", only runs
		// on an active object.
		gameObject.SetActive(true);

		m_FSM.SetNextState("Entering");
	}

	public void Exit()
	{
		m_FSM.SetNextState("Exiting");
	}

	public void SetNextState(string name)
	{
		m_FSM.SetNextState(name);
	}

	public void SetNextPhase()
	{  
		// The `as` cast here acts only as a null check, and skips deactivation before the first
		// phase.
		if((m_currentPhase as ActionSeqEnemyPhase) != null)
			m_currentPhase.Deactivate();

		// Make sure we have enough phases, if not, get the phases once again
		if(m_phasesList.Count <= 0)
		{
			InitLists();
		}
		m_currentPhase = m_phasesList[0];

		m_phasesList.RemoveAt(0);

		Debug.Log("==>>> Enemy Phase " + m_currentPhase.name);
		m_currentPhase.Activate();
		// Only the target changes here; the visible offset reaches it gradually through
		// LerpOffset.
		m_targetSideOffset = m_currentPhase.m_Offset;

	}

	public ActionSeqEnemyPhase GetCurrentPhase()
	{
		return m_currentPhase;
	}

	public void DeactivatePhases()
	{
		if(m_phasesList.Count <= 0)
		{
			Debug.LogError("ActionSeqEnemy does not contain Phases!!");
			return;
		}
		foreach(ActionSeqEnemyPhase phase in m_phasesList)
		{
			phase.Deactivate();
		}
	}
}

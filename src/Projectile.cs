/*
 * Projectile whose position follows a lerped local offset, driven by ProjectileStates. Launch
 * stores speed, direction and range, shows the object and requests the Launch state. While the
 * machine is not in Idle, each Update moves the offset toward its target and writes it to the
 * local position.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
	private float m_fSpeed;
	private Vector3 m_vDirection = new Vector3(0.0f, 0.0f, 0.0f);
	private float m_fRange;
	public float m_LifeTime = -1.0f;

	private ProjectileStates m_FSM;
	
	private Player m_player;
	
	// Sides Management
	private Vector3 m_sideOffset = new Vector3(0.0f, 0.0f, 0.0f);
	private Vector3 m_targetSideOffset = new Vector3(0.0f, 0.0f, 0.0f);
	
	public float Speed {
		get { return m_fSpeed; }
	}

	public Vector3 Direction {
		get { return m_vDirection; }
	}
	
	public float Range {
		get { return m_fRange; }
	}
	
	public Player MyPlayer {
		get { return m_player; }
	}
	
	public Vector3 SideOffset
	{
		get { return m_sideOffset; }
		set { m_sideOffset = value; }
	}
	
	
	public Vector3 TargetSideOffset
	{
		get { return m_targetSideOffset; }
		set { m_targetSideOffset = value; }
	}

	void Start()
	{
		// Building the machine enters Idle, which hides the object.
		m_FSM = new ProjectileStates(this);

		m_player = GameObject.FindWithTag("Player").GetComponent<Player>();
	}
	
	
	void Update()
	{
		m_FSM.Update();
		
		if(!m_FSM.IsInState("Idle"))
		{
			LerpOffset();
			UpdatePos();
		}
	}
	
	
	private void UpdatePos()
	{
		transform.localPosition = m_sideOffset;
	}
	
	
	public void LerpOffset()
	{
		// Each frame moves a fraction deltaTime*speed of the remaining distance, so the offset
		// slows near the target and never lands on it exactly. With speed 2 at 0.016 s per frame,
		// that fraction is 3.2 percent.
		m_sideOffset = Vector3.Lerp(m_sideOffset, m_targetSideOffset, Time.deltaTime * m_fSpeed);
	}
	
	public void Launch(float fSpeed, Vector3 direction, float fRange)
	{
		// Launch is ignored unless the machine is in Idle, so an active flight is not restarted.
		if(m_FSM.IsInState("Idle"))
		{
			m_fSpeed = fSpeed;
			m_vDirection = direction;
			m_fRange = fRange;
			gameObject.SetActive(true);
			m_FSM.SetNextState("Launch");
		}
	}
	
	public void SetNextState(string name)
	{
		m_FSM.SetNextState(name);
	}

	void OnTriggerEnter(Collider other)
	{
		// Any trigger contact requests Explose; the machine accepts it only from Flying and logs a
		// warning otherwise.
		m_FSM.SetNextState("Explose");
	}
}

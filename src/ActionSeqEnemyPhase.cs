/*
 * Runs one timed attack phase of the action-sequence enemy. Activate resets the timer and starts
 * the phase. Update waits until the parent's local position is within 0.05 of m_Offset and only
 * then counts time: it starts the idle movement, begins the attack movement at m_AttackTime and
 * deactivates at m_Duration. LaunchProjectile fires the projectile once per activation. Depending
 * on animatorState and the assigned objects, it also plays the swipe or launch animation and
 * sounds, spawns obstacles and briefly slows time, and coroutines undo each effect later.
 */
using UnityEngine;
using System.Collections;

public class ActionSeqEnemyPhase : MonoBehaviour
{
	public Projectile m_Projectile;
	public float m_AttackTime;
	public iTweenInterface m_IdleMovement;
	public iTweenInterface m_AttackMovement;
	public Animator animator;
	public int animatorState;
	public GameObject enemyMesh;
	public GameObject camera;
	public GameObject obstacleSlide;
	public GameObject obstacleFall;

	public GameObject runSound;
	public GameObject launchSound;
	public GameObject swipeSound;
	public GameObject ursaClaw;

	/// <summary>
	/// The parent must reach this local position before the phase's timer starts; IsPositionReached
	/// compares against it.
	/// </summary>
	public Vector3	m_Offset = new Vector3(0.0f, 0.0f, 0.0f);
	public float	m_EntrySpeed = 10.0f;
	public float	m_Duration = 5.0f;

	/// <summary>
	/// This flag keeps the projectile to at most one launch per activation; Deactivate clears it.
	/// </summary>
	private bool m_bProjectileLaunched;
	public float	m_ProjectileSpeed = 2.0f;
	public Vector3	m_ProjectileDirection = new Vector3(0.0f, 1.0f, 0.0f);
	public float	m_ProjectileRange = 5.0f;

	private float m_Timer;

	private bool m_bRunning;
	public bool Running {
		get { return m_bRunning; }
	}

	void Start()
	{
		m_bRunning = false;
		m_bProjectileLaunched = false;
	}
	
	void Update()
	{
		if(m_bRunning)
		{
			if(IsPositionReached())
			{
				// The timer only advances after arrival, so both times count from then. With
				// m_AttackTime 2 and m_Duration 5, the attack starts 2 s after the position is
				// reached and the phase deactivates 5 s after it.
				m_Timer += Time.deltaTime;
				
				if(m_IdleMovement && !m_IdleMovement.Launched)
				{
					m_IdleMovement.Begin(null, null);
				}
				
				if(m_Timer >= m_AttackTime && m_AttackMovement && !m_AttackMovement.Launched)
				{
					// This passes the name of LaunchProjectile and this object; the Launched check
					// stops the attack from being begun again on later frames.
					m_AttackMovement.Begin("LaunchProjectile", gameObject);
				}

				if(m_Timer >= m_Duration)
				{
					Deactivate();
				}
			}
		}
	}
	
	
	public void Activate()
	{
		m_Timer = 0.0f;
		m_bRunning = true;
	}
	
	
	public void Deactivate()
	{
		if(m_IdleMovement && m_IdleMovement.Launched)
		{
			m_IdleMovement.End();
		}
		
		if(m_AttackMovement && m_AttackMovement.Launched)
		{
			m_AttackMovement.End();
		}
		
		m_bRunning = false;
		// Clearing the flag lets the next Activate launch the projectile again.
		m_bProjectileLaunched = false;
	}
	
	
	private bool IsPositionReached()
	{
		// This reads the parent's local position, so the phase object must have a parent.
		float dist = Vector3.Distance(m_Offset, gameObject.transform.parent.localPosition);
		return dist < 0.05f;
	}


	public void LaunchProjectile() {
		if (m_Projectile && !m_bProjectileLaunched) {
			m_bProjectileLaunched = true;
			m_Projectile.Launch(m_ProjectileSpeed, m_ProjectileDirection, m_ProjectileRange);
		}

		if(animator) {
			// A value of 0 plays the swipe and 1 the launch; any other value skips both animation
			// blocks.
			if(animatorState == 0) {
				animator.SetBool("toSwipe", true);
				swipeSound.audio.Play();
				runSound.audio.Stop();
				ursaClaw.SetActive(true);
				StartCoroutine(StopAttack (1.0f, "toSwipe"));
			}
			if(animatorState == 1) {
				animator.SetBool("toLaunch", true);
				launchSound.audio.Play();
				runSound.audio.Stop();
				ursaClaw.SetActive(true);
				iTween.MoveTo(enemyMesh, iTween.Hash("z", 4, "time", 1.5f, "looptype", iTween.LoopType.pingPongOnce, "islocal", true, "easetype", iTween.EaseType.easeInOutCubic));
				iTween.ShakeRotation(camera, iTween.Hash("x", 0.7f, "y", 0.7f, "time", 1.0f, "delay", 0.7f, "islocal", true));
				// WaitForSeconds counts scaled time. After 0.4 s, time drops to 0.2, so the inner
				// 0.2 s wait lasts about one real second before time returns to 1.
				StartCoroutine(SlowTimeForUrsa (0.2f, 0.4f));
				StartCoroutine(StopAttack (1.0f, "toLaunch"));
			}
		}

		if(obstacleSlide) {
			// The slide obstacle spawns 25 units ahead of the player along playerForward and is
			// destroyed 4 seconds later.
			var instance1 = Instantiate(obstacleSlide, MonoSingleton<Player>.Instance.transform.position + MonoSingleton<Player>.Instance.playerForward * 25.0f, Quaternion.identity) as GameObject;
			StartCoroutine(DeleteObstacle(4.0f, instance1));
		}

		if(obstacleFall) {
			var instance2 = Instantiate(obstacleFall, new Vector3 (0.0f,0.0f,0.0f), Quaternion.identity) as GameObject;
			instance2.transform.parent = transform;
			// The fall obstacle is parented to this phase 7.5 units ahead on local z. Its box_fall
			// animation starts 1.5 s later, and the instance is removed 2 s after that.
			instance2.transform.localPosition = new Vector3 (0.0f,0.0f,7.5f);
			StartCoroutine(StartDelayedAnimation(instance2));
		}
	
	}


	public IEnumerator StartDelayedAnimation(GameObject instance) {
		yield return new WaitForSeconds (1.5f);
		var anim = instance.GetComponentInChildren<Animation>();

		Debug.Log (anim.GetClipCount());

		anim.Play("box_fall");
		StartCoroutine(DeleteObstacle(2.0f, instance));

	}
	
	public IEnumerator DeleteObstacle(float time, GameObject obstacle) {
		yield return new WaitForSeconds (time);
		// This check skips an obstacle that was already destroyed elsewhere during the wait.
		if (obstacle) {
			Destroy(obstacle);
		}
	}

	public IEnumerator SlowTimeForUrsa(float timefactor, float time) {
		yield return new WaitForSeconds (time);
		Time.timeScale = timefactor;
		yield return new WaitForSeconds (0.2f);
		Time.timeScale = 1.0f;
	}

	public IEnumerator StopAttack(float time, string target) {
		yield return new WaitForSeconds (time);
		animator.SetBool(target, false);
		// Either attack name restores the run sound and hides the claw that LaunchProjectile
		// showed.
		if(target == "toLaunch" || target == "toSwipe") {
			runSound.audio.Play();
			ursaClaw.SetActive(false);
		}
	}
	
}

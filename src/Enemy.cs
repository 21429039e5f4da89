/*
 * Drives one enemy in a level. Start finds or creates the recipe book shared by its type. Update
 * starts a single attack once the player comes within that type's range, and OnHit handles death,
 * counters and rewards. Attacks combine animator flags, iTween moves on attackFX, and coroutines
 * that reset flags or spawn effects after a delay. UrsaMaximus uses a small state machine instead:
 * it stays hidden, appears beside the player's path, runs to a meeting point timed against the
 * player's speed, then attacks at close range.
 */
using UnityEngine;
using System.Collections;

public class Enemy : MonoBehaviour {

	/// <summary>
	/// Declaration order sets the ints used in OnHit's achievement update, from DroneBall = 0 to
	/// UrsaMaximus = 8.
	/// </summary>
	public enum EnemyList
	{
		//level 1
		DroneBall,
		DroneBoxer,
		BMGunner,
		BMScavenger,
		BMRogue,
		//level 2
		DroneRed,
		DroneYellow,
		DronePurple,
		//level 3
		UrsaMaximus,		
	};
	
	public GameObject deathFx;
	public EnemyList enemyType;
	public GameObject explosion;
	public GameObject attackFX;
	/// <summary>
	/// Point where GasCloudFX spawns the cloud; ammoMesh is the mesh GasCloudFX destroys when the
	/// cloud appears.
	/// </summary>
	public GameObject ammoBone;
	public GameObject ammoMesh;
	public GameObject Enemyshadow;
	private GameObject m_explosion;
	
	/// <summary>
	/// Latch so the DroneBall activation recipe runs only once.
	/// </summary>
	private bool introSequencePlaying;
	/// <summary>
	/// Each attack branch in Update sets this latch, so every enemy attacks at most once.
	/// </summary>
	private bool hasAttacked;
	/// <summary>
	/// Shared by all enemies; gives each Endless-mode Ursa and its two marker cubes the same number
	/// suffix, going up by one per Ursa.
	/// </summary>
	private static int cnt = 0;
	
	/// <summary>
	/// One book per enemy type name, so all enemies of a type use the same book.
	/// </summary>
	private CookeryBook m_CookeryBook;

    private GameObject coin;

	void Start() 
    {
        if (enemyType == EnemyList.DroneBoxer)
        {
            // Random.Range with int arguments excludes the maximum, so the yaw is 0 to 359
            // degrees.
            transform.rotation = Quaternion.Euler(0, UnityEngine.Random.Range(0, 360), 0);
        }



		m_CookeryBook = CookeryLibrary.Instance.GetBook(enemyType.ToString());
		// This type has no book yet, so it is added and then fetched again.
		if (m_CookeryBook == null)
		{
			CookeryLibrary.Instance.AddBook(enemyType.ToString());
			m_CookeryBook = CookeryLibrary.Instance.GetBook(enemyType.ToString());
		}
		// In Endless mode the Ursa's path markers are built at runtime as hidden cubes. In other
		// modes ursaStart and ursaEnd keep whatever references the object already holds, and
		// Update uses them either way.
		if (enemyType == EnemyList.UrsaMaximus && GameLogic.Instance.gameMode == EGameMode.Endless)
		{
			gameObject.name = gameObject.name + cnt;
			ursaStart = GameObject.CreatePrimitive(PrimitiveType.Cube);
			ursaStart.name = "ursaStart" + cnt;
			ursaStart.GetComponent<MeshRenderer>().enabled = false;
			ursaEnd = GameObject.CreatePrimitive(PrimitiveType.Cube);
			ursaEnd.name = "ursaEnd" + cnt++;
			ursaEnd.GetComponent<MeshRenderer>().enabled = false;
			destPos = transform.localPosition;
		}
	}    
	
	void Update()
	{
		if(enemyType == EnemyList.DroneBall)
		{
			// DroneBall only runs its activation recipe within 30 units and never sets
			// hasAttacked.
			if (!introSequencePlaying && Vector3.Distance(Player.Instance.transform.position, transform.position) < 30)
            {
                introSequencePlaying = true;

                if (m_CookeryBook != null)
                {
                    m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eEnemyActivate);
                }
            }
		}
		
		if(enemyType == EnemyList.BMRogue)
		{
            // Raw yaw difference: player yaw 100 and rogue yaw 80 give 20, which is within the 30
            // degrees needed to attack.
            float diffrence = Mathf.Abs(Player.Instance.transform.rotation.eulerAngles.y - this.transform.rotation.eulerAngles.y);
            if (!hasAttacked && Vector3.Distance(Player.Instance.transform.position, transform.position) < 70 && diffrence <= 30)
			{
				gameObject.GetComponentInChildren<Animator>().SetBool("toAttack", true);
                gameObject.GetComponentInChildren<Animation>().Play("ANI_Rogue_granade_attack");

				hasAttacked = true;
				
				// Clears toAttack 0.1 seconds later so the attack plays once; ChangeState also
				// runs the attack recipe.
				StartCoroutine(ChangeState(gameObject.GetComponentInChildren<Animator>(), "toAttack", false));				

				// The gas cloud appears 2 seconds after the attack starts.
				StartCoroutine(GasCloudFX(2.0f));
			}
		}
		
		if(enemyType == EnemyList.BMGunner)
		{
			// The gunner fires from 30 units; the scavenger below uses 15.
			if (!hasAttacked && Vector3.Distance(Player.Instance.transform.position, transform.position) < 30)
			{
				gameObject.GetComponentInChildren<Animator>().SetBool("toAttack", true);			

				hasAttacked = true;
				
				StartCoroutine(ChangeState(gameObject.GetComponentInChildren<Animator>(), "toAttack", false));	

				//Ammo fx
				StartCoroutine("ShootAmmo");
			}
		}
		
		if(enemyType == EnemyList.BMScavenger)
		{
			if (!hasAttacked && Vector3.Distance(Player.Instance.transform.position, transform.position) < 15)
			{
				gameObject.GetComponentInChildren<Animator>().SetBool("toAttack", true);			

				hasAttacked = true;

                StartCoroutine(ChangeState(gameObject.GetComponentInChildren<Animator>(), "toAttack", false));
			}
		}
		
		if(enemyType == EnemyList.DroneRed)
		{
			if (!hasAttacked && Vector3.Distance(Player.Instance.transform.position, transform.position) < 30)
			{
			    hasAttacked = true;
                StartCoroutine("ShootAmmo");

                if (m_CookeryBook != null)
                {
                    m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eEnemyAttack);
                }
			}
		}
		
		if(enemyType == EnemyList.DroneYellow || enemyType == EnemyList.DroneBoxer)
		{
		    // Boxer and yellow drones start their attack from the longest range, 80 units.
		    if (!hasAttacked && Vector3.Distance (Player.Instance.transform.position, this.transform.position) < 80) {
					hasAttacked = true;
					attackFX.SetActive (true);
					// iTween RotateBy counts in full turns, so attackFX spins once every 2 seconds
					// and keeps looping.
					iTween.RotateBy (attackFX, iTween.Hash ("y", 1, "time", 2, "easetype", iTween.EaseType.linear, "isLocal", true, "looptype", iTween.LoopType.loop));

					if (m_CookeryBook != null)
					{
						m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eEnemyAttack);
					}	
        	}
		}
		
		if(enemyType == EnemyList.DronePurple)
		{
            if (!hasAttacked && Vector3.Distance(Player.Instance.transform.position, transform.position) < 30)
            {
				hasAttacked = true;
				attackFX.SetActive(true);
				// Same move as ShootAmmo: attackFX slides to local z -30 over 3 seconds.
				iTween.MoveTo(attackFX, iTween.Hash ("z", -30 , "time", 3, "easetype", iTween.EaseType.linear, "isLocal", true));	

                if (m_CookeryBook != null)
                {
                    m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eEnemyAttack);
                }
            }
		}
		
		if(enemyType == EnemyList.UrsaMaximus)
        {
			Vector3 myVelocity = new Vector3(0.5f, 0f, 0f);
			float ursaSpeed = 6.25f;
			float distance = Vector3.Distance(Player.Instance.transform.position, transform.position);
			// Player position minus Ursa position, so this points from the Ursa to the player; it
			// is sent to the radar.
			Vector3 playerToUrsa = Player.Instance.transform.position - transform.position;
			
			// State 0: hidden and waiting. An enabled SkinnedMeshRenderer also marks that the
			// intro has already run.
			if (ursaStateCnt == 0)
			{
				if (!transform.GetComponentInChildren<SkinnedMeshRenderer>().enabled && !hasAttacked && distance < 80)
				{
					//start intro
					ursaStateCnt = 1;
					// Both markers start at the Ursa's placed pose, so the Translate offsets below
					// are in its local frame.
					ursaEnd.transform.position = gameObject.transform.position;
					ursaEnd.transform.rotation = gameObject.transform.rotation;
					ursaStart.transform.position = gameObject.transform.position;
					ursaStart.transform.rotation = gameObject.transform.rotation;
					// The start marker goes 20 units to the side and 20 ahead. The end marker
					// moves 1.66 to the left, or 1.1 to the right on the other side.
					if(bUrsaOnLeft)
					{
						ursaStart.transform.Translate(Vector3.left * 20);
						ursaStart.transform.Translate(Vector3.forward * 20);                   
						ursaEnd.transform.Translate(Vector3.left * 1.66f);
					}
					else
					{
						ursaStart.transform.Translate(-Vector3.left * 20);
						ursaStart.transform.Translate(Vector3.forward * 20);                   
						ursaEnd.transform.Translate(-Vector3.left * 1.1f);
					}
					// Moves to the start marker and faces the end marker, so moving along forward
					// leads to it.
					gameObject.transform.position = ursaStart.transform.position;
					gameObject.transform.rotation = ursaStart.transform.rotation;
					gameObject.transform.LookAt(ursaEnd.transform.position);
					transform.GetComponentInChildren<SkinnedMeshRenderer>().enabled = true;
					// Recomputed because the Ursa has just moved.
					playerToUrsa = Player.Instance.transform.position - transform.position;
					if (RadarActivator.Instance != null)
					{
						RadarActivator.Instance.BroadcastMessage("ActivateRader");
					}
                
					if (RadarManager.Instance != null)
					{
						RadarManager.Instance.BroadcastMessage("setScaleFactor", playerToUrsa);
						RadarManager.Instance.BroadcastMessage("SetDirection", bUrsaOnLeft);
					}
				}
			}
            else if (ursaStateCnt == 1)
			{                
				// State 1: running to the end marker while sending the radar the distance every
				// frame.
				if (RadarManager.Instance != null)
				{
					RadarManager.Instance.BroadcastMessage("DistanceBetweenPlayerAndUrsa", playerToUrsa);
				}
				if (Vector3.Distance(ursaEnd.transform.position, this.transform.position) > 1)
                {
					// Speed is chosen so the Ursa arrives about a second before the player reaches
					// the marker. If the marker is 60 units from a player moving at 20, the player
					// needs 3 s, so an Ursa 20 units away runs at 20 / (3 - 1) = 10. If the player
					// needs 1 s or less, the speed stays 6.25.
					float timeToMeetPlayer = Vector3.Distance(ursaEnd.transform.position, Player.Instance.transform.position)/PlayerSpeed.Instance.GetCurrentSpeed();
					if (timeToMeetPlayer > 1)
					{
						ursaSpeed = Vector3.Distance(ursaEnd.transform.position, this.transform.position)/(timeToMeetPlayer - 1);
					}
					Vector3 direction = ((this.gameObject.transform.forward) * ursaSpeed) * Time.deltaTime;
					gameObject.transform.position += direction;
				}
				else
				{
					// Within 1 unit of the marker it switches to idle and waits for the player.
					gameObject.GetComponentInChildren<Animator>().SetBool("toIdle", true);

					ursaStateCnt = 2;
				}
				
			}
            else if (ursaStateCnt == 2 && !hasAttacked)
            {
                // State 2: attacks once the player is close; the left-side attack starts at 13
                // units and the right-side one at 16.
                if (RadarManager.Instance != null)
                {
                    RadarManager.Instance.BroadcastMessage("DistanceBetweenPlayerAndUrsa", playerToUrsa);
                }

				if (bUrsaOnLeft && distance < 13)
				{
                    gameObject.GetComponentInChildren<Animator>().SetBool("toAttack", true);
                    gameObject.GetComponentInChildren<Animator>().SetBool("toLeftSide", true);                   
				    hasAttacked = true;
				    if (RadarActivator.Instance != null)
				    {
				        // The radar closes 1.5 seconds after the attack begins.
				        RadarActivator.Instance.CloseRadarAfter(1.5f);
				    }
				}
				if (!bUrsaOnLeft && Vector3.Distance(Player.Instance.transform.position, transform.position) < 16)
				{
					gameObject.GetComponentInChildren<Animator>().SetBool("toAttack", true);
					gameObject.GetComponentInChildren<Animator>().SetBool("toLeftSide", false);
					hasAttacked = true;
					if (RadarActivator.Instance != null)
					{
						RadarActivator.Instance.CloseRadarAfter(1.5f);
					}
				}
				
            }
			
		}
	}

	/// <summary>
	/// Shows the attack effect, slides it to local z -30 over 3 seconds and runs the ammo recipe.
	/// </summary>
	public IEnumerator ShootAmmo()
	{	
		attackFX.SetActive(true);
		iTween.MoveTo (attackFX, iTween.Hash ("z", -30 , "time", 3, "easetype", iTween.EaseType.linear, "isLocal", true));
        if (m_CookeryBook != null)
        {
            m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eEnemyAmmo);
        }
        return null;
	}
	
	/// <summary>
	/// Waits 0.1 s, then sets the flag if the animator is still there; only toAttack changes also
	/// run the attack recipe.
	/// </summary>
	public IEnumerator ChangeState(Animator animator, string state, bool newValue)
	{
		//Waits for the first animator frame to look better.
		yield return new WaitForSeconds(0.1f);
		
		if(animator)
		{
		   animator.SetBool(state, newValue);
		}
		
		if (state == "toAttack" &&  m_CookeryBook != null)
		{
			m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eEnemyAttack);
		}
	}
	
	/// <summary>
	/// After the delay, spawns an active copy of attackFX at ammoBone with the enemy's rotation,
	/// runs the ammo recipe and destroys ammoMesh.
	/// </summary>
	public IEnumerator GasCloudFX(float time)
	{
		yield return new WaitForSeconds(time);
		GameObject gasCloudInstance = (GameObject)Instantiate (attackFX, ammoBone.transform.position, transform.rotation);			
		gasCloudInstance.SetActive (true);
        if (m_CookeryBook != null)
        {
            m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eEnemyAmmo);
        }
		Destroy (ammoMesh);	
	}
	
	/// <summary>
	/// Opens the drone, shows attackFX if it is set, and after one second runs the activation
	/// recipe and switches to idle.
	/// </summary>
	public IEnumerator DroneIntroSequence()
	{
		transform.GetComponentInChildren<Animator>().SetBool("toOpen", true);

		if( attackFX != null )
            attackFX.SetActive(true);

        yield return new WaitForSeconds(1);

        if (m_CookeryBook != null)
        {
            m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eEnemyActivate);
        }
		
		transform.GetComponentInChildren<Animator>().SetBool("toIdle", true);
	}

    /// <summary>
    /// CutlassHit calls this. It counts the kill for progression, daily challenges and
    /// achievements. It then plays a death that depends on the type and moves a coin from the
    /// enemy's position to the HUD. UrsaMaximus gets only the counters, the hit recipe and the
    /// coin.
    /// </summary>
    public void OnHit()
    {
		PlayerProgressionManager.Instance.EnemyKilled++;
		DailyChallengesManager.Instance.UpdateChallenge(EDailyChallengeType.KillNumberOfEnemy, 1);

		if(AchievementManager.Instance != null)
		{
			// WreckingBall receives the type index plus one, e.g. 1 for DroneBall and 9 for
			// UrsaMaximus.
			AchievementManager.Instance.UpdateAchievement(EAchievementType.WreckingBall, EAchievementEvent.DefaultEvent, (int)enemyType+1);				
			AchievementManager.Instance.UpdateAchievement(EAchievementType.HardGrip, EAchievementEvent.DefaultEvent);
		}
		PlayerArmor.Instance.RemoveEnemy(this.gameObject.GetInstanceID());

        if (enemyType == EnemyList.DroneBall || enemyType == EnemyList.DroneYellow || enemyType == EnemyList.DronePurple)
        {
            // Turns to the player's heading plus a random 0 to 9 degrees; the box drones and BM
            // types below use 0 to 19.
            this.transform.rotation = Player.Instance.transform.rotation * Quaternion.Euler(new Vector3(0, UnityEngine.Random.Range(0, 10), 0));
            this.animation["ANI_Enemy_droid_explode"].speed = 4.0f;
            this.animation.Play("ANI_Enemy_droid_explode");
            Enemyshadow.SetActive(false);
            // With the collider off, a dying drone gets no further trigger hits.
            this.gameObject.GetComponent<BoxCollider>().enabled = false;
            if (enemyType == EnemyList.DroneYellow) Destroy(attackFX);
			// Track Mission
			TaskInfoSend taskInfo = new TaskInfoSend(TaskType.KILL_DRONES, 1);
			TaskToDoManager.Instance.BroadcastMessage("UpdateTaskInfo", taskInfo);
        }

        if (enemyType == EnemyList.DroneBoxer || enemyType == EnemyList.DroneRed)
        {
			this.transform.rotation = Player.Instance.transform.rotation * Quaternion.Euler(new Vector3(0, UnityEngine.Random.Range(0, 20), 0));
            this.animation.Play("ANI_Enemy_droid_b_explode");
            Enemyshadow.SetActive(false);
            this.gameObject.GetComponent<CapsuleCollider>().enabled = false;
			// Track Mission
			TaskInfoSend taskInfo = new TaskInfoSend(TaskType.KILL_DRONES, 1);
			TaskToDoManager.Instance.BroadcastMessage("UpdateTaskInfo", taskInfo);
        }

        // BM types use the animator's death state and spawn a death effect one unit above their
        // position.
        if (enemyType == EnemyList.BMRogue || enemyType == EnemyList.BMGunner || enemyType == EnemyList.BMScavenger)
		{
			this.transform.rotation = Player.Instance.transform.rotation * Quaternion.Euler(new Vector3(0, UnityEngine.Random.Range(0, 20), 0));
			this.gameObject.GetComponentInChildren<Animator>().SetBool("toDeath", true);
            this.gameObject.GetComponent<CapsuleCollider>().enabled = false;
			Enemyshadow.SetActive(false);
			Instantiate(deathFx, transform.position + new Vector3(0, 1, 0), Quaternion.identity);
		}

        // DroneBall is also in the first group, so it gets both the explode animation and this
        // effect, which sits 3 units ahead along the player's forward; OnDestroy removes it.
        if (enemyType == EnemyList.DroneBall || enemyType == EnemyList.DroneBoxer)
        {
            m_explosion = Instantiate(explosion, transform.position, transform.rotation) as GameObject;
            m_explosion.SetActive(true);
            m_explosion.transform.position += Player.Instance.playerForward * 3;
        }

        if (m_CookeryBook != null)
        {
            m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eEnemyHit);
        }

		// Looks up the tagged manager on every hit and moves a coin from this enemy's position to
		// the HUD.
		GameObject CoinFxManager = GameObject.FindWithTag("CoinFxManager");
		
        CoinFxManager.transform.FindChild("CoinFXManager").GetComponent<CoinPickupFx>().MoveCoinToHud(transform.position);
    }
	public void OnPlayerHit()
	{
	}
	/// <summary>
	/// Destroys the explosion spawned in OnHit together with the enemy.
	/// </summary>
	void OnDestroy() {
		Destroy(m_explosion);
	}
	
	/// <summary>
	/// Every enemy that receives this resets the shared kill count to zero for the new level.
	/// </summary>
	void OnLevelWasLoaded()
	{
		PlayerProgressionManager.Instance.EnemyKilled = 0;
	}
	
	bool bUrsaOnLeft = true;
	/// <summary>
	/// Sets the side the Ursa comes from. The intro reads it when placing the markers, and state 2
	/// reads it again to pick the attack range and the toLeftSide flag.
	/// </summary>
	public void IsUrsaComingFromLeft(bool bLeft)
	{
		bUrsaOnLeft = bLeft;
	}
	
	/// <summary>
	/// Ursa state: 0 hidden, 1 running to ursaEnd, 2 waiting to attack.
	/// </summary>
	private int ursaStateCnt = 0;
	/// <summary>
	/// Hidden path markers: the Ursa appears at ursaStart and runs to ursaEnd.
	/// </summary>
	public GameObject ursaStart;
	public GameObject ursaEnd;
	private Vector3 destPos;
}    

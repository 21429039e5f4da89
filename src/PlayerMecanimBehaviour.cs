/*
 * Reacts to the player's animator states: each handler named State_OnEnter, State_OnExit or
 * State_OnUpdate drives audio, camera moves, speed mode, rotation and game-state changes for that
 * state. Most enter handlers clear the animator bool named like their state, so that bool acts as
 * a one-shot request and the transition is not taken twice. The handlers share the Player
 * component found in OnStart and the inherited m_animator. They also share the GameLogic recipe
 * book fetched in Run_OnEnter, which the death handlers use, so Run must be entered before any
 * death state. The free-fall and zip-line exits push the game state machine on to FreeFall or
 * SimpleRun.
 */
using UnityEngine;
using System.Collections;

public class PlayerMecanimBehaviour : MecanimBehaviour
{
		/// <summary>
		/// Player component on the same object; set in OnStart and used by most handlers.
		/// </summary>
		Player m_player;

		/// <summary>
		/// Fetched each time Run is entered and null until then; Dead, ActionSequence_Dead,
		/// FreeFall_Dead, FreeFall_Out and ZipLine_Dead use it.
		/// </summary>
		CookeryBook m_gameLogicBook;

		protected override void OnStart ()
		{
				m_player = GetComponent<Player> ();
		}
		/// <summary>
		/// Hides the player model while idle and marks the player as not running.
		/// </summary>
		void Idle_OnEnter ()
		{
				IsRunning = false;
				Player.Instance.SetVisible (false);
		}
		/// <summary>
		/// Visibility is restored only when the DropZone consumable is off, so the model stays
		/// hidden in drop-zone mode.
		/// </summary>
		void Idle_OnExit ()
		{
				IsRunning = true;
				if (PlayerConsumablesManager.Instance.IsConsumableActivated (Consumable.EType.DropZone) == false) {
						Player.Instance.SetVisible (true);
				}
		}

		/// <summary>
		/// Cleared by Idle, Dead, ActionSequence_Dead and FreeFall_Jump; set again on leaving Idle
		/// or FreeFall_Jump.
		/// </summary>
		[HideInInspector] public bool
				IsRunning = true;
		/// <summary>
		/// In drop-zone mode only the drop-zone sound plays and the speed mode is left as it is;
		/// otherwise footsteps start and speed returns to the run mode.
		/// </summary>
		void Run_OnEnter ()
		{
			
				m_gameLogicBook = CookeryLibrary.Instance.GetBook ("GameLogic");
				if (PlayerConsumablesManager.Instance.IsConsumableActivated (Consumable.EType.DropZone)) {
						m_player.PlayDropZoneAudio ();
				} else {
						m_player.PlayFootStepAudio ();
						PlayerSpeed.Instance.SetSpeedType (PlayerSpeed.EActualSpeedType.RunSpeed);
				}
				m_player.StopFreeFallAudio ();
				m_player.StopZipLineAudio ();

				// Because Direction is reset to 0 here, a later Turn rotates left unless something
				// sets Direction to 1 first.
				m_animator.SetFloat ("DeadType", 0);
				m_animator.SetFloat ("Direction", 0);
				m_animator.SetBool ("Run", false);
				if (m_player.m_wings != null) {
						m_player.m_wings.SetActive (false);
				}
		}

		void Run_OnExit ()
		{				
				m_player.StopFootStepAudio ();
		}

		/// <summary>
		/// Aims a quarter turn about the vertical axis from the current facing: Direction 1 gives
		/// +90 degrees (right), any other value -90 degrees (left).
		/// </summary>
		void Turn_OnEnter ()
		{

				m_player.m_CookeryBook.ExecuteRecipe (Recipe.ERecipeName.ePlayerBeginTurn);

				if (m_animator.GetFloat ("Direction") == 1) {//tourner a droite
						m_player.m_targetRotation = transform.rotation * Quaternion.Euler (0, 90, 0);
				} else {//tourner a gauche
						m_player.m_targetRotation = transform.rotation * Quaternion.Euler (0, -90, 0);
				}

		}

		/// <summary>
		/// Rotates at most 20 degrees per call, so a 90 degree turn reaches its target on the fifth
		/// update (20+20+20+20+10).
		/// </summary>
		void Turn_OnUpdate ()
		{
				transform.rotation = Quaternion.RotateTowards (transform.rotation, m_player.m_targetRotation, 20);
		}

		/// <summary>
		/// Snaps to the target so the facing is exact even if the state ends before the rotation
		/// finishes.
		/// </summary>
		void Turn_OnExit ()
		{
				transform.rotation = m_player.m_targetRotation;
		}

		/// <summary>
		/// The camera jump move is skipped in the SideView game state; the sound plays in every
		/// case.
		/// </summary>
		void Jump_OnEnter ()
		{
				m_animator.SetBool ("Jump", false);

				if (MonoSingleton<GameLogic>.Instance.IsInState ("SideView") == false) {
						CameraLogic.Instance.Jump ();
				}
				m_player.PlayJumpAudio ();
		}

		void Jump_OnExit ()
		{
				m_player.PlayLandAudio ();
		}

		/// <summary>
		/// With the JumpJack weapon a projectile is spawned as a child at m_smallUpFactor.
		/// Otherwise the cutlass sound plays, the slash effect runs, and the object named
		/// CutlassCollision gets its box collider enabled, which Attack_OnExit disables again.
		/// </summary>
		void Attack_OnEnter ()
		{
				m_animator.SetBool ("Attack", false);
				if (m_player.m_isJumpJack) {
						GameObject ammo;
						ammo = (GameObject)Instantiate (m_player.m_jumpJackAmmo); 
						ammo.transform.parent = transform;
						ammo.transform.localPosition = m_player.m_smallUpFactor;
						m_player.PlaySkipJackFireAudio ();
				} else {
						m_player.PlayCuttLassAudio ();
						StartCoroutine ("SlashFx");
						GameObject.Find ("CutlassCollision").GetComponent<BoxCollider> ().enabled = true;

				}

		}

		/// <summary>
		/// Started by name from Attack_OnEnter; shows the slash effect after 0.15 s and hides it
		/// 0.15 s later.
		/// </summary>
		IEnumerator SlashFx ()
		{
				yield return new WaitForSeconds (0.15f);
				m_player.slashFx.SetActive (true);
				yield return new WaitForSeconds (0.15f);
				m_player.slashFx.SetActive (false); 
		}

		void Attack_OnExit ()
		{
				if (m_player.m_isJumpJack == false) {
						GameObject.Find ("CutlassCollision").GetComponent<BoxCollider> ().enabled = false;
				}
		}

		void Slide_OnEnter ()
		{
				m_animator.SetBool ("Slide", false);
				if (MonoSingleton<GameLogic>.Instance.IsInState ("SideView") == false) {
						CameraLogic.Instance.Slide ();
				}
				m_player.PlaySlideAudio ();
		}

		void Slide_OnExit ()
		{
				m_player.StopSlideAudio ();
		}

		void Damage_OnEnter ()
		{
				m_animator.SetBool ("Damage", false);
		}

		void Damage_OnExit ()
		{
		}

		/// <summary>
		/// Runs the death recipe and sound; the camera death move is skipped in SideView.
		/// </summary>
		void Dead_OnEnter ()
		{
				if (MonoSingleton<GameLogic>.Instance.IsInState ("SideView") == false) {
						CameraLogic.Instance.PlayerDie ();
				}

				m_gameLogicBook.ExecuteRecipe (Recipe.ERecipeName.eGamePlayerDie);
				m_player.PlayDieAudio ();
				IsRunning = false;
				m_animator.SetBool ("Dead", false);
		}
		/// <summary>
		/// Pushes the player backward when hit during an action sequence.
		/// </summary>
		void ActionSequence_Damage_OnEnter ()
		{
				m_animator.SetBool ("ActionSequence_Damage", false);
				Player.Instance.m_ePlayerCommand = EPlayerCommand.eMoveBackward;		
		}

		void ActionSequence_Dead_OnEnter ()
		{
				m_gameLogicBook.ExecuteRecipe (Recipe.ERecipeName.eGamePlayerDie);
				m_player.PlayDieAudio ();
				IsRunning = false;
				m_animator.SetBool ("ActionSequence_Dead", false);
		}

		void ActionSequence_Slide_OnEnter ()
		{		
				m_animator.SetBool ("ActionSequence_Slide", false);
				m_player.PlaySlideAudio ();
		}

		void ActionSequence_Slide_OnExit ()
		{
				m_player.StopSlideAudio ();
		}

		void ActionSequence_Jump_OnEnter ()
		{
				m_animator.SetBool ("ActionSequence_Jump", false);
				m_player.PlayJumpAudio ();
		}

		void ActionSequence_Jump_OnExit ()
		{
				m_player.PlayLandAudio ();
		}

		void ActionSequence_Forward_OnEnter ()
		{
				m_animator.SetBool ("ActionSequence_Forward", false);
				m_player.m_CookeryBook.ExecuteRecipe (Recipe.ERecipeName.ePlayerASForward);
		}

		void ActionSequence_Backward_OnEnter ()
		{
				m_animator.SetBool ("ActionSequence_Backward", false);
				m_player.m_CookeryBook.ExecuteRecipe (Recipe.ERecipeName.ePlayerASBackward);
		}

		void FreeFall_Jump_OnEnter ()
		{
				IsRunning = false;
				m_player.PlayFreeFallJumpAudio ();
		}

		/// <summary>
		/// Puts the player at the first point of the current lane group's center path with no side
		/// offset and switches to free-fall speed before the game state becomes FreeFall.
		/// </summary>
		void FreeFall_Jump_OnExit ()
		{
				IsRunning = true;
				LaneGroup laneGroup = TerrainPool.Instance.GetCurrentLaneGroup ();
				m_player.m_currentSplinePos = laneGroup.pathCenter.path [0];
				PlayerSpeed.Instance.SetSpeedType (PlayerSpeed.EActualSpeedType.FreeFallSpeed);
				m_player.m_targetSideOffset = Vector3.zero;
				m_animator.SetBool ("FreeFall_Jump", false);
				GameLogic.Instance.m_gameStates.TriggerState ("FreeFall");
		}

		/// <summary>
		/// Starts the speed particles child, which FreeFall_OnExit stops, and shows the wings that
		/// Run and FreeFallToRun hide.
		/// </summary>
		void FreeFall_OnEnter ()
		{
				m_player.PlayFreeFallAudio ();
				transform.FindChild ("FreeFallSpeedParticles").particleSystem.Play ();
				m_animator.SetBool ("FreeFall", false);
				m_player.m_wings.SetActive (true);
		}
		/// <summary>
		/// Movement during free fall is done by the Player; FreeFall_Damage uses the same update so
		/// the fall continues while hurt.
		/// </summary>
		void FreeFall_OnUpdate ()
		{
				m_player.FreeFall_OnUpdate ();
		}
		public void FreeFall_OnExit ()
		{
				transform.FindChild ("FreeFallSpeedParticles").particleSystem.Stop ();
		}
		void FreeFall_Damage_OnEnter ()
		{
				m_animator.SetBool ("FreeFall_Damage", false);
		}

		void FreeFall_Damage_OnUpdate ()
		{
				m_player.FreeFall_OnUpdate ();
		}

		void FreeFall_Dead_OnEnter ()
		{
				m_gameLogicBook.ExecuteRecipe (Recipe.ERecipeName.eGamePlayerDie);
				CameraLogic.Instance.PlayerDie ();
				m_player.PlayDieAudio ();
				m_animator.SetBool ("FreeFall_Dead", false);
		}

		void FreeFall_Out_OnEnter ()
		{
				m_gameLogicBook.ExecuteRecipe (Recipe.ERecipeName.eFreeFallExit);
		}

		/// <summary>
		/// Clears both the current and the target side offset so the run restarts centered, then
		/// returns the game to SimpleRun.
		/// </summary>
		void FreeFall_Out_OnExit ()
		{
				m_player.m_targetSideOffset = Vector3.zero;
				m_player.m_sideOffset = Vector3.zero;
				m_animator.SetBool ("FreeFall_Out", false);
				GameLogic.Instance.m_gameStates.TriggerState ("SimpleRun");
		}

		void FreeFallToRun_OnEnter ()
		{
				CameraLogic.Instance.m_CameraFSM.TriggerState ("RunView");
				if (m_player.m_wings != null) {
						m_player.m_wings.SetActive (false);
				}
				PlayerSpeed.Instance.SetSpeedType (PlayerSpeed.EActualSpeedType.RunSpeed);
		}

		void EndLevel_OnEnter ()
		{
				m_animator.SetBool ("EndLevel", false);		
		}
		
		void BossBattleIntro_OnEnter ()
		{
				m_animator.SetBool ("BossBattleIntro", false);		
		}
		
		void BossBattleStartAttack_OnEnter ()
		{
				m_animator.SetBool ("BossBattleStartAttack", false);		
		}
		
		void BossBattleEndAttack_OnEnter ()
		{
				m_animator.SetBool ("BossBattleEndAttack", false);		
		}
		
		void BossBattleStartDefense_OnEnter ()
		{
				m_animator.SetBool ("BossBattleStartDefense", false);		
		}
		
		void BossBattleDamage_OnEnter ()
		{
				m_animator.SetBool ("BossBattleDamage", false);		
		}

		void BossBattleDodge_OnEnter ()
		{
				m_animator.SetBool ("BossBattleDodge", false);		
		}

		void BossBattleDie_OnEnter ()
		{
				m_animator.SetBool ("BossBattleDie", false);
				m_player.PlayDieAudio ();	
		}

		/// <summary>
		/// Starts the zip-line sound, which Run_OnEnter and ZipLine_OUT_OnEnter stop, and zeroes
		/// the side and zip-line offsets.
		/// </summary>
		void ZipLine_IN_OnEnter ()
		{
				m_player.PlayZipLineAudio ();
				m_player.m_targetSideOffset = Vector3.zero;
				m_player.m_zipLineOffset = Vector3.zero;
		}

		void ZipLine_IN_OnUpdate ()
		{
		}

		void ZipLine_OUT_OnEnter ()
		{
				CameraLogic.Instance.m_CookeryBook.ExecuteRecipe (Recipe.ERecipeName.eCameraExitZipLine);
				m_player.StopZipLineAudio ();
		}

		void ZipLine_OUT_OnExit ()
		{
				GameLogic.Instance.m_gameStates.TriggerState ("SimpleRun");
				m_player.m_targetSideOffset = Vector3.zero;
		}

		void ZipLine_Damage_OnEnter ()
		{
				m_animator.SetBool ("ZipLine_Damage", false);
		}

		void ZipLine_Dead_OnEnter ()
		{
				m_animator.SetBool ("ZipLine_Dead", false);
				m_gameLogicBook.ExecuteRecipe (Recipe.ERecipeName.eGamePlayerDie);
				CameraLogic.Instance.PlayerDie ();
				m_player.PlayDieAudio ();
		}

		/// <summary>
		/// WallRunType 0 moves the camera for a left wall and 1 for a right wall; other values move
		/// no camera.
		/// </summary>
		void WallRun_OnEnter ()
		{
				float type = m_animator.GetFloat ("WallRunType");
				if (type == 0)
						CameraLogic.Instance.LeftWallRun ();
				else
						if (type == 1)
								CameraLogic.Instance.RightWallRun ();
				m_animator.SetBool ("WallRun", false);
		}
}

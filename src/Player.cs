/*
 * Drives the runner character each frame. Touch and tilt input write one pending command into
 * m_ePlayerCommand, and Update and the state-machine callbacks consume it to trigger animation
 * states, change lanes, turn, or step within an action sequence. Left, centre and right lane
 * positions advance along the current lane group's splines. The character stands on its lane
 * position, blended during lane changes, plus a side offset that depends on the game state. When
 * the current lane's spline reference reaches its end, the piece category picks the next lane
 * group or path and any new game state. Trigger callbacks from child colliders apply hits, deaths,
 * pickups and zone flags, and per-frame movement feeds distance, tasks, daily challenges and
 * achievements.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using com.sellaria;

/// <summary>
/// The base class handling all the functionality associated with the ranger player.
/// </summary>
/// <seealso cref="MonoSingleton"/>
/// <seealso cref="IInputListener"/>
public class Player : MonoSingleton<Player>, IInputListener
{
    /// <summary>
    /// Screen direction that OnDrag sorts a drag into; None is for an angle that falls in no
    /// sector.
    /// </summary>
    private enum EDragDirection
    {
        Up,
        Down,
        Left,
        Right,
        None,
    };
	
    /// <summary>
    /// Filled in OnAwake from the PlayerMecanimBehaviour on the same object; every animation
    /// trigger, and the IsRunning flag that Update checks, goes through it.
    /// </summary>
    [HideInInspector]
    /// <summary>
    /// The state machine behavior reference
    /// </summary>
	public PlayerMecanimBehaviour m_playerStates;
	
    /// <summary>
    /// Fetched from CookeryLibrary under the "Player" key in OnAwake; every audio method below runs
    /// its recipes through it, so they need OnAwake to have run first.
    /// </summary>
    [HideInInspector]
    /// <summary>
    /// The cookery book attached to the player component.
    /// </summary>
    public CookeryBook m_CookeryBook;
	
    /// <summary>
    /// Found by tag in Start; OnBonusItemCollected skips the coin effect broadcast when no object
    /// with that tag exists.
    /// </summary>
    private GameObject m_CoinFxManager;

    #region Animation Events
    /// <summary>
    /// The left dust FX on the turn animation.
    /// </summary>
    public GameObject dustFxLeft;
    /// <summary>
    /// The right dust FX on the turn animation.
    /// </summary>
    public GameObject dustFxRight;
    /// <summary>
    /// The FX played when the player is hit.
    /// </summary>
    public GameObject onHitFx = null;
    /// <summary>
    /// The FX played when player attacks.
    /// </summary>
    public GameObject slashFx = null;
    /// <summary>
    /// The Invulnerable FX played when collecting certain consumables.
    /// </summary>
    public GameObject fxInvulnerableGround;
    #endregion

	#region Lane and Movement Tweaks
	/// <summary>
	/// The action sequence movement.
	/// </summary>
	public float ActionSequenceMovement = 4.0f;
	/// <summary>
	/// The width of the running lane.
	/// </summary>
	public float laneWidth = 1.0f;
	/// <summary>
	/// The speed at which the player moves from one lane to another.
	/// </summary>
	public float sideLerp = 5.0f;
	/// <summary>
	/// The duration for which the player remains invulnerable after getting hit.
	/// </summary>
	public float m_invulnerableTimer = 1.0f;
	/// <summary>
	/// The position offset of the player when going down.
	/// </summary>
	public Vector3 m_smallUpFactor = new Vector3(0, 0.2f, 0);
	/// <summary>
	/// The maximum radius in which the player can move side to side while freefalling.
	/// </summary>
	public float m_FreeFallMaxMovementRadius = 7f;

    /// <summary>
    /// The character elements that need to be activated/deactivated when entering/exiting DropZone.
    /// </summary>
	private List<PlayerCharElement> m_CharElements;

	/// <summary>
	/// Gets or sets the player lane.
	/// </summary>
	public EPlayerLane m_ePlayerLane
    {
        get;
        set;
    }

	/// <summary>
	/// Gets or sets the action sequence position.
	/// </summary>
	public EPlayerActionSeqPosition m_eActionSeqPos
    {
        get;
        set;
    }
    #endregion
    
    #region Movement Dependent Variables
	/// <summary>
	/// Gets the current spline position.
	/// </summary>
	public Vector3 m_currentSplinePos
    {
        get;
        set;
    }
	/// <summary>
	/// Gets or sets the drop zone length.
	/// </summary>
    public float DropZoneLength
    {
        // Backed by m_fDropZoneLength, which ActivateDropZoneMode sets on entry and sets to zero
        // on exit.
        get { return m_fDropZoneLength; }
        set { m_fDropZoneLength = value; }
    }
    #endregion
    #region Player upright orientation stuff
    /// <summary>
    /// The player forward orientation.
    /// </summary>
    [HideInInspector]
    public Vector3 playerForward = new Vector3(0, 0, 1);

    private Vector3 playerRight = new Vector3(1, 0, 0);
    #endregion

    #region Lateral movement across lane
	/// <summary>
	/// The target rotation.
	/// </summary>
    [HideInInspector]
    public Quaternion m_targetRotation = Quaternion.identity;

    /// <summary>
    /// Offset added on top of the spline position during ActionSequence; FreeFall_OnUpdate and
    /// RepositionOffset also copy the target straight into it.
    /// </summary>
    [HideInInspector]
    /// <summary>
    /// The side offset.
    /// </summary>
    public Vector3 m_sideOffset = new Vector3(0, 0, 0);

    /// <summary>
    /// World-space target for the side offset, written by lane changes, turns, tilt and drags; in
    /// FreeFall it is used directly as the position offset, and ComputeFreeFallPosition keeps its
    /// sideways and vertical parts within m_FreeFallMaxMovementRadius.
    /// </summary>
    [HideInInspector]
    /// <summary>
    /// The target side offset.
    /// </summary>
    public Vector3 m_targetSideOffset;

    /// <summary>
    /// Only its x part is used: zip line drags add to it, and ComputeZipLinePosition clamps and
    /// halves it before passing it to the animator.
    /// </summary>
    [HideInInspector]
    /// <summary>
    /// The zip line offset.
    /// </summary>
    public Vector3 m_zipLineOffset = new Vector3(0, 0, 0);

	/// <summary>
	/// The offset position path.
	/// </summary>
	private List<Vector3> offsetPosPath = new List<Vector3>();
	/// <summary>
	/// The action sequence offset speed.
	/// </summary>
	public float ActionSequenceOffsetSpeed = 8;
	/// <summary>
	/// The offset reference point.
	/// </summary>
	private float offsetRefPoint = 0;
    #endregion

    //Wall Run Stuff
    private float m_fWallRunType = -1;

	/// <summary>
	/// The last turn command.
	/// </summary>
	private EPlayerCommand m_lastTurnCommand = EPlayerCommand.eNone;
	
	/// <summary>
	/// What actions are disabled in levels.
	/// </summary>
	private bool m_canDoActions = true;

	/// <summary>
	/// Whether the player is inside a turn input zone.
	/// </summary>
	private bool m_bCanTurn;

	/// <summary>
	/// The spline position of the lane center.
	/// </summary>
    private Vector3 posLaneCenter = new Vector3(0.0f, 0.0f, 0.0f);	//Spline position of Lane Center
	/// <summary>
	/// The spline position of the lane left.
	/// </summary>
    private Vector3 posLaneLeft = new Vector3(0.0f, 0.0f, 0.0f);	//Spline position of Lane left
	/// <summary>
	/// The spline position of the lane right.
	/// </summary>
    private Vector3 posLaneRight = new Vector3(0.0f, 0.0f, 0.0f);	//Spline position of Lane right

	/// <summary>
	/// The spline reference positions of each lane.
	/// </summary>
    private float laneCenterRefPos;
    /// <summary>
    /// Each lane's reference value is advanced by Spline.MoveOnPath, and all three are reset to
    /// zero together when the current lane reaches 0.99 in UpdateMovement.
    /// </summary>
    private float laneLeftRefPos;
    private float laneRightRefPos;

	/// <summary>
	/// The rotation of the center lane.
	/// </summary>
    private Quaternion rotLaneCenter = new Quaternion(0.0f, 0.0f, 0.0f, 0.0f); //Rotation of the Center Lane

    private EPlayerLane targetLane = EPlayerLane.eCenterLane;

	// Lerp between cords
	/// <summary>
	/// The side velocity reference.
	/// </summary>
	private float m_sideVelRef = 5;
	/// <summary>
	/// The side velocity.
	/// </summary>
	private float m_sideVel = 0.0f;
	/// <summary>
	/// The target offset.
	/// </summary>
	private float m_targetOffset = 0;
	/// <summary>
	/// Type of the side lane lerp.
	/// </summary>
	public ESideLaneLerp m_laneLerp = ESideLaneLerp.None;

	/// <summary>
	/// Side lane lerp type.
	/// </summary>
	public enum ESideLaneLerp
    {
        /// <summary>
        /// Which pair of lane positions LerpSideStep blends between, using m_sideVel as the factor;
        /// None means the character sits exactly on the lane given by m_ePlayerLane.
        /// </summary>
        None,
        RightToCenter,
        CenterToRight,
        CenterToLeft,
        LeftToCenter
    };
	

	/// <summary>
	/// Cached GameLogic singleton from OnAwake, used for most IsInState checks; several paths still
	/// read MonoSingleton&lt;GameLogic&gt;.Instance directly.
	/// </summary>
	private GameLogic m_GameLogic;
    /// <summary>
    /// Baseline tilt, recorded by OnTilt only in states other than FreeFall, ZipLine and SimpleRun,
    /// and subtracted from the device tilt during free fall so the pose held before entering free
    /// fall counts as neutral.
    /// </summary>
    private Vector3 m_vRunTilt;
	
    /// <summary>
    /// Smallest absolute acceleration.x that tilt steering reacts to. It starts at 0.2, is set to
    /// twice the input dead zone right after the tilt run snaps to a new lane, and drops back to
    /// the dead zone once a tilt goes past it.
    /// </summary>
    private float currentTiltThreshold = 0.2f;

    #region Level Events and Drop Zone

    /// <summary>
    /// The length of the DropZone.
    /// </summary>
    float m_fDropZoneLength = 0.0f;
    #endregion
    /// <summary>
    /// Gets or sets the current piece.
    /// </summary>
    /// <value>
    /// The current piece.
    /// </value>
    private GameObject m_currentPiece;			//Piece to be used as a reference for spline

    #region Player Commands
	/// <summary>
	/// The command the player wants to execute.
	/// </summary>
	public EPlayerCommand m_ePlayerCommand;
	/// <summary>
	/// The length of the current path until the next piece.
	/// </summary>
    private float m_currentPathLength;

	/// <summary>
	/// Type of the hit audio.
	/// </summary>
    private EHitAudioType m_eHitAudioType = EHitAudioType.NoAudio;

    /// <summary>
    /// The target renderer.
    /// </summary>
    /// <value>
    /// The target renderer.
    /// </value>
    public GameObject m_TargetRenderer = null;
    /// <summary>
    /// The initial color.
    /// </summary>
    private Color initColor;

    #endregion
	/// <summary>
	/// Result of the latest drag classification; only read inside the same OnDrag call.
	/// </summary>
	private EDragDirection m_dragDirection;

    #region Particle Systems
    /// <summary>
    /// The gunner ammo fx particle system.
    /// </summary>
    public ParticleSystem gunnerAmmoFx = null;
    /// <summary>
    /// The droid yellow ammo fx particle system.
    /// </summary>
    public ParticleSystem droidYellowAmmoFx = null;
    /// <summary>
    /// The droid red ammo fx particle system.
    /// </summary>
    public ParticleSystem droidRedAmmoFx = null;
    #endregion
    

    /// <summary>
    /// The wings game object.
    /// </summary>
    public GameObject m_wings;
    /// <summary>
    /// A boolean representing if the character is currently skipjack.
    /// </summary>
    public bool m_isJumpJack;
    /// <summary>
    /// The jump jack ammo prefab.
    /// </summary>
    public GameObject m_jumpJackAmmo;

	/// <summary>
	/// Gets a value indicating whether this instance is invulnerable.
	/// </summary>
	/// <value>
	///   <c>true</c> if this instance is invulnerable; otherwise, <c>false</c>.
	/// </value>
    public bool IsInvulnerable
    {
        get { return m_isInvulnerable; }
    }
	/// <summary>
	/// Set by the Invincibility player preference, by drop zone mode and by SetInvulnerable for a
	/// timed window; while true, AliveAfterHit applies no damage and skips the damage reaction.
	/// </summary>
	private bool m_isInvulnerable = false;

	/// <summary>
	/// Gets a value indicating whether this player can do actions.
	/// </summary>
	/// <value>
	///   <c>true</c> if this player can do actions; otherwise, <c>false</c>.
	/// </value>
    public bool CanDoActions
    {
        get { return m_canDoActions; }
    }

	/// <summary>
	/// Called on startup.
	/// </summary>
    protected override void OnAwake()
    {
        // The audio book, animator behaviour and game logic references are resolved first. The
        // lane positions set below are only a starting point until AlignSplinePos or MoveOnPath
        // gives them spline positions.
        m_CookeryBook = CookeryLibrary.Instance.GetBook("Player");

        m_playerStates = GetComponent<PlayerMecanimBehaviour>();
		
		m_ePlayerCommand = EPlayerCommand.eNone;
		m_ePlayerLane = EPlayerLane.eCenterLane;


        m_GameLogic = MonoSingleton<GameLogic>.Instance;

        m_ePlayerCommand = EPlayerCommand.eNone;
        // The character and all three lane positions start at z = -12.5, with the left and right
        // lanes 1.5 units either side of the centre.
        transform.position = new Vector3(0, 0, -12.5f);
        m_currentSplinePos = new Vector3(0, 0, -12.5f);
        posLaneCenter = m_currentSplinePos;
        posLaneLeft = m_currentSplinePos + new Vector3(-1.5f, 0, 0);
        posLaneRight = m_currentSplinePos + new Vector3(1.5f, 0, 0);

        m_sideVel = 0;
	}
	
	// Use this for initialization
	void Start()
	{
        // Registers this IInputListener so the input manager can deliver the tap, drag, swipe and
        // tilt callbacks below.
        InputManager.Instance.AddListener(this);

        // A stored Invincibility preference of 1 sets the invulnerability flag at start; any other
        // value, or a missing key, leaves it false.
        if (PlayerPrefs.GetInt("Invincibility", 0) == 1)
            m_isInvulnerable = true;

        m_CoinFxManager = GameObject.FindWithTag("CoinFxManager");
        // Must run before SetVisible is used, because SetVisible loops over the list built here.
        InitializeCharElements();
	}

    // Find all player char elements that will be activated /deactivated by Player
    private void InitializeCharElements()
    {
        if (m_CharElements == null)
            m_CharElements = new List<PlayerCharElement>();
        else
            m_CharElements.Clear();

        // Enable Wings and refresh
        m_wings.SetActive(true);
        // The wings are turned on only for this search, because FindObjectsOfType returns
        // components on active objects only; without this, PlayerCharElements under the wings
        // would be missed. The wings are hidden again right after.
        PlayerCharElement[] charElements = FindObjectsOfType(typeof(PlayerCharElement)) as PlayerCharElement[];
        m_wings.SetActive(false);

        foreach (PlayerCharElement el in charElements)
            m_CharElements.Add(el);
    }

	/// <summary>
	/// Sets the visible.
	/// </summary>
	/// <param name="bValue">if set to <c>true</c> [b value].</param>
    public void SetVisible(bool bValue)
    {
        // Activates or deactivates every element found at Start; drop zone mode uses this to hide
        // the character while it lasts.
        foreach (PlayerCharElement el in m_CharElements)
        {
            el.Activate(bValue);
        }
    }

    #region State Machine Callbacks
    /// <summary>
    /// SideView does no lateral processing in this callback; in that state the character only
    /// follows the spline through UpdateMovement.
    /// </summary>
    public void SideView_OnUpdate()
    {
    }

    public void FreeFall_OnUpdate()
    {
        // In free fall the side offset follows its target at once, with no smoothing.
        m_sideOffset = m_targetSideOffset;
    }

    public void SimpleRun_OnUpdate()
    {
        // Lane swipes are applied here only with swipe steering and outside a wall run. With tilt
        // steering, OnPlayerTiltRun moves the character instead, and a pending move command stays
        // queued.
        if (!InputManager.Instance.useTiltForRun && !m_playerStates.IsInState("WallRun"))
        {
            ProcessRight();
            ProcessLeft();
        }
    }

    public void SplitPath_OnUpdate()
    {
        //we dont move the player just yet - for the splitpath

    }
    public void ActionSequence_OnUpdate()
    {
        ProcessForward();
        ProcessBackward();
        // Moves m_sideOffset along the two-point path built by ProcessForward or ProcessBackward,
        // advancing offsetRefPoint with quartic easing.
        m_sideOffset = Spline.MoveOnPath(offsetPosPath.ToArray(), m_sideOffset, ref offsetRefPoint, ActionSequenceOffsetSpeed, 50, EasingType.Quartic, false, true);
    }
    #endregion

	// Called once per frame
	void Update()
	{
		// If the player hasnt loaded continue to the next until he has
		if( (m_playerStates.currentState.name == null ) || ( MonoSingleton<GameLogic>.Instance.Paused ) )
		{
			// A command given before the animator has a state, or while paused, is thrown away so
			// it does not fire on resume.
			m_ePlayerCommand = EPlayerCommand.eNone;
			return; 
		}
		// Lane blending runs even when the character is not running, so a lane change already
		// under way still finishes.
		LerpSideStep(); 

        // Commands, spline movement and distance tracking run only while the state machine reports
        // the character as running; starting free fall clears that flag.
        if (m_playerStates.IsRunning)
            UpdatePlaying();

        #region Achievements
        if (m_GameLogic.IsInState("BossBattle") && MonoSingleton<AchievementManager>.Instance != null)
        {
            // During the boss battle, each frame's delta time is added to the HastyRecruit
            // achievement.
            float delta = Time.deltaTime;
            MonoSingleton<AchievementManager>.Instance.UpdateAchievement(EAchievementType.HastyRecruit, EAchievementEvent.HastyRecruitAddTime, 0, delta);
        }
        #endregion
	}

    public void UpdatePlaying()
    {
        // Each handler consumes only its own command, and only one command is held at a time, so
        // at most one of these fires per frame.
        ProcessJump();
        ProcessSlide();
        ProcessAttack();

        UpdateMovement();
    }

    /// <summary>
    /// Updates the movement.
    /// </summary>
    private void UpdateMovement()
    {
        // Returns without moving when the terrain pool has no current lane group.
        LaneGroup currentGroup = TerrainPool.Instance.GetCurrentLaneGroup();

        if (currentGroup == null)
            return;

        // Each lane that exists overwrites oldCenterPos with its previous position. After the
        // three blocks it holds the previous position of the last existing lane in centre, left,
        // right order, and mDirection below uses the same lane, so magnitude is that lane's step
        // this frame.
        Vector3 oldCenterPos = new Vector3(0, 0, 0);

        if (currentGroup.HasCenterLane())
        {
            oldCenterPos = posLaneCenter;
            // All three lanes share rotLaneCenter by reference, so the rotation computed for the
            // last existing lane is the one the character turns towards.
            posLaneCenter = Spline.MoveOnPath(currentGroup.pathCenter, posLaneCenter, ref laneCenterRefPos, ref rotLaneCenter, MonoSingleton<PlayerSpeed>.Instance.GetCurrentSpeed());
        }

        if (currentGroup.HasLeftLane())
        {
            oldCenterPos = posLaneLeft;
            posLaneLeft = Spline.MoveOnPath(currentGroup.pathLeft, posLaneLeft, ref laneLeftRefPos, ref rotLaneCenter, MonoSingleton<PlayerSpeed>.Instance.GetCurrentSpeed());
        }

        if (currentGroup.HasRightLane())
        {
            oldCenterPos = posLaneRight;
            posLaneRight = Spline.MoveOnPath(currentGroup.pathRight, posLaneRight, ref laneRightRefPos, ref rotLaneCenter, MonoSingleton<PlayerSpeed>.Instance.GetCurrentSpeed());
        }
        // Position depends on the game state. Action sequences move m_sideOffset towards its
        // target by a fraction deltaTime * sideLerp each frame (about 0.08 at 60 fps with the
        // default 5), free fall applies the target offset directly, and every other state uses
        // only the lane position lifted by m_smallUpFactor.
        if (m_GameLogic.IsInState("ActionSequence"))
        {
            m_sideOffset = Vector3.Lerp(m_sideOffset, m_targetSideOffset, Time.deltaTime * sideLerp);
            transform.position = m_currentSplinePos + m_smallUpFactor + m_sideOffset;
        }
        else if (m_GameLogic.IsInState("FreeFall"))
            transform.position = m_currentSplinePos + m_smallUpFactor + m_targetSideOffset;
        else
            transform.position = m_currentSplinePos + m_smallUpFactor;

        // Turns at most 4 degrees per frame towards the lane rotation, so a 90-degree turn takes
        // about 23 frames.
        transform.rotation = Quaternion.RotateTowards(transform.rotation, rotLaneCenter, 4f);

        Vector3 mDirection = new Vector3(0, 0, 0);

        if (currentGroup.HasCenterLane())
        {
            mDirection = (posLaneCenter - oldCenterPos);
        }

        if (currentGroup.HasLeftLane())
        {
            mDirection = (posLaneLeft - oldCenterPos) ;
        }

        if (currentGroup.HasRightLane())
        {
            mDirection = (posLaneRight - oldCenterPos);
        }

        float magnitude = mDirection.magnitude;

        // Level distance counts only while running normally or on a split path.
        if (m_GameLogic.IsInState("SimpleRun") || m_GameLogic.IsInState("SplitPath"))
        {
            LevelRulesManager.Instance.UpdateDistance(magnitude);
        }

        // In endless mode the progression distance is scaled by the level count plus one: a step
        // of 0.2 with currLevelCnt 2 adds 0.6, while ActualDistanceEndless below gets the raw 0.2.
        if (MonoSingleton<GameLogic>.Instance.IsEndlessMode())
        {
            MonoSingleton<PlayerProgressionManager>.Instance.Distance += magnitude * (MonoSingleton<TaskToDoManager>.Instance.currLevelCnt + 1);
        }
        else
        {
            MonoSingleton<PlayerProgressionManager>.Instance.Distance += magnitude;
        }

        MonoSingleton<PlayerProgressionManager>.Instance.ActualDistanceEndless += magnitude;

        MonoSingleton<PlayerProgressionManager>.Instance.TimeRunning += Time.deltaTime;

        // Each frame's step feeds three distance-based daily challenges;
        // CheckProgressionAfterDamage resets the no-damage one.
        DailyChallengesManager.Instance.UpdateChallenge(EDailyChallengeType.RunCertainDistanceWithoutDamage, magnitude);
        DailyChallengesManager.Instance.UpdateChallenge(EDailyChallengeType.RunDistanceWithoutCollectingCredits, magnitude);
        DailyChallengesManager.Instance.UpdateChallenge(EDailyChallengeType.RunNumberofMeters, magnitude);
        
        // Tasks receive the running total distance rather than the step, through BroadcastMessage
        // on the task manager's object and its children.
        TaskInfoSend taskInfoSend = new TaskInfoSend(TaskType.M_RUNDISTANCE, MonoSingleton<PlayerProgressionManager>.Instance.Distance);
        MonoSingleton<TaskToDoManager>.Instance.BroadcastMessage("UpdateTaskInfo", taskInfoSend);

        MonoSingleton<EventProcessManager>.Instance.BroadcastMessage("UpdateActualDistanceCovered", MonoSingleton<PlayerProgressionManager>.Instance.ActualDistanceEndless);


        #region Achievements
        // Skipped when no AchievementManager exists; the movement state decides which distance
        // achievement this step counts towards.
        if (MonoSingleton<AchievementManager>.Instance != null)
        {
            //Ranger Reflex
            if (m_GameLogic.IsInState("SimpleRun") || m_GameLogic.IsInState("SplitPath") || m_GameLogic.IsInState("SideView") || m_GameLogic.IsInState("ActionSequence"))
            {
                MonoSingleton<AchievementManager>.Instance.UpdateAchievement(EAchievementType.RangerReflex,
                    EAchievementEvent.RangerReflexAddDistance, 0, magnitude);
                MonoSingleton<AchievementManager>.Instance.UpdateAchievement(EAchievementType.IronMan, EAchievementEvent.DefaultEvent, 0, magnitude);
            }
            // Hang In There
            else if (m_GameLogic.IsInState("ZipLine"))
                MonoSingleton<AchievementManager>.Instance.UpdateAchievement(EAchievementType.HangInThere, EAchievementEvent.DefaultEvent, 0, magnitude);
            // Base Jumper
            else if (m_GameLogic.IsInState("FreeFall"))
                MonoSingleton<AchievementManager>.Instance.UpdateAchievement(EAchievementType.BaseJumper, EAchievementEvent.DefaultEvent, 0, magnitude);
        }
        #endregion
        // Only the reference value of the lane the character is in decides when the end of the
        // spline is reached.
        switch (m_ePlayerLane)
        {
            case EPlayerLane.eCenterLane:
            m_currentPathLength = laneCenterRefPos;
            break;
            case EPlayerLane.eRightLane:
            m_currentPathLength = laneRightRefPos;
            break;
            case EPlayerLane.eLeftLane:
            m_currentPathLength = laneLeftRefPos;
            break;
        }

        // At 0.99 or more the piece is finished: ProcessNextSpline chooses what comes next, and
        // all three references restart at zero for the new path.
        if ( m_currentPathLength >= 0.99f )
        {
			//Do all stuff for moving on to next spline
			ProcessNextSpline(currentGroup);
				
			//reset spline curve
			laneLeftRefPos = laneRightRefPos = laneCenterRefPos = 0;
        }
        else
        {
            // Before a root-group piece ends, a queued turn is accepted only while
            // m_lastTurnCommand is still eNone, and only on pieces that allow that direction. It
            // starts the Turn animation with Direction -1 for left or 1 for right, plus the dust;
            // the heading itself changes when the piece ends.
            switch (currentGroup.Type)
            {
                case ELaneGroup.ELaneGroupRoot:
                PathElement pathElement = TerrainPool.Instance.CurrentUsedPiece.GetComponent<PathElement>();
                PathType pPieceType = pathElement.GetPathType();
                switch (m_ePlayerCommand)
                {
                    case EPlayerCommand.eTurnLeft:
                    if (m_lastTurnCommand == EPlayerCommand.eNone)
                    {
                        if (pPieceType == PathType.TurnLeft || pPieceType == PathType.Split || pPieceType == PathType.SplitPathTurnLeft)
                        {
							m_playerStates.TriggerState("Turn");
		                    m_playerStates.SetFloat("Direction", -1);
                            if (dustFxLeft != null && dustFxRight != null)
                            {
		                        dustFxLeft.particleSystem.Play();
                                dustFxRight.particleSystem.Play();
                            }
                            
                            // m_ePlayerCommand is not cleared here; TurnLeft and TurnRight clear
                            // both it and m_lastTurnCommand when the piece ends.
                            m_lastTurnCommand = EPlayerCommand.eTurnLeft;
                        }
                    }
                    break;

                    case EPlayerCommand.eTurnRight:
                    if (m_lastTurnCommand == EPlayerCommand.eNone)
                    {
                        if (pPieceType == PathType.TurnRight || pPieceType == PathType.Split || pPieceType == PathType.SplitPathTurnRight)
                        {
							m_playerStates.TriggerState("Turn");
		                    m_playerStates.SetFloat("Direction", 1);
                            if (dustFxLeft != null && dustFxRight != null)
                            {
		                        dustFxLeft.particleSystem.Play();
                                dustFxRight.particleSystem.Play();
                            }

                            m_lastTurnCommand = EPlayerCommand.eTurnRight;
                        }
                    }
                    break;
                }
                break;
            }
        }
    }

    /// <summary>
    /// Called once per finished piece. It closes the turn input window, reads the category and type
    /// of the piece the terrain pool is using, and then moves to another lane group, moves to the
    /// next path within the group, or changes the game state.
    /// </summary>
    void ProcessNextSpline(LaneGroup currentGroup)
    {
        m_currentPiece = TerrainPool.Instance.CurrentUsedPiece;
        PathElement pathElement = m_currentPiece.GetComponent<PathElement>();
        PathType pPieceType = pathElement.GetPathType();
        ELaneGroup laneType = currentGroup.Type;
        m_bCanTurn = false;

        switch (pathElement.Category)
        {
            case EPathCategory.Turn:
            ProcessSplineTurns(laneType, pPieceType, pathElement);
            break;
            
            case EPathCategory.SplitPath:
            ProcessSplitPaths(laneType, pPieceType, pathElement);
            break;

            case EPathCategory.Sideview:
            switch (pPieceType)
            {
                    //otherwise the next path will "pull" the player out ... the player should be in its last state
                    // otherwise the path is set at the time of sideview setup..
                    case PathType.SideViewStart:
                    // Side view always starts from the centre lane.
                    m_ePlayerLane = EPlayerLane.eCenterLane;
                    TerrainPool.Instance.SetNextPiecePath();
                    break;
                    
                    default:
                    TerrainPool.Instance.SetNextPiecePath();
                break;
            }
            break;
                
            case EPathCategory.End:
            switch (pPieceType)
            {
                // A boss end starts the BossBattle game state and, from the root group, moves on
                // to the second lane group; from any other group no path change happens here.
                case PathType.BossEnd:
				//now we're going into boss mode
				m_GameLogic.m_gameStates.TriggerState("BossBattle");
                if (laneType == ELaneGroup.ELaneGroupRoot)
                    TerrainPool.Instance.SetNextLaneGroup(ELaneGroup.ELaneGroupSecond);
                break;
                
                // End starts the EndLevel game state without moving to another path.
                case PathType.End:
                m_GameLogic.m_gameStates.TriggerState("EndLevel");
                break;
            }
            break;
            
            case EPathCategory.Zipline:
            ProcessZipLineSplines(laneType, pPieceType, pathElement);
            break;

            case EPathCategory.Freefall:
            switch (pPieceType)
            {
                // Entering free fall clears the running flag, so Update stops calling
                // UpdatePlaying until the flag is set again. The lane resets to centre, and all
                // lanes snap to the start of the new path.
                case PathType.FreeFallStart:
                m_GameLogic.m_gameStates.TriggerState("EnteringFreeFall");
                m_playerStates.TriggerState("FreeFall_Jump");
                m_playerStates.IsRunning = false;
                TerrainPool.Instance.SetNextPiecePath();
                m_ePlayerLane = EPlayerLane.eCenterLane;
                AlignSplinePos();
                break;

                case PathType.FreeFallEnd:
                m_GameLogic.m_gameStates.TriggerState("ExitingFreeFall");
                TerrainPool.Instance.SetNextPiecePath();//laneGroup->trackSections->path(next)
                AlignSplinePos();
                break;

                default:
                TerrainPool.Instance.SetNextPiecePath();
                break;
            }

            break;

            case EPathCategory.ActionSequence:
            switch (pPieceType)
            {
                // The end of an action sequence snaps the lanes to the next path's start, so the
                // old path's positions are not carried over.
                case PathType.ActionSequenceEnd:
                TerrainPool.Instance.SetNextPiecePath();
                AlignSplinePos();
                break;

                default:
                TerrainPool.Instance.SetNextPiecePath();
                break;
            }
            break;

            default:
            TerrainPool.Instance.SetNextPiecePath();
            break;
        }
    }
    void ProcessSplineTurns(ELaneGroup LaneType, PathType pieceType, PathElement chunk)
    {
        // For plain turns, lane groups go root, then second, then third. For a T-split they go
        // root, then TurnLeft or TurnRight, then SplitLeft or SplitRight. Groups after root only
        // move to the next group or the next path.
        switch(LaneType)
        {
            case ELaneGroup.ELaneGroupRoot:
            // Stays root for any other piece type, so SetNextLaneGroup below then receives the
            // root group.
            ELaneGroup laneGroupType = ELaneGroup.ELaneGroupRoot;
            switch(pieceType)
            {
                case PathType.TurnLeft:
                laneGroupType = ELaneGroup.ELaneGroupSecond;
                // Counts as a hit unless a left turn was queued, and then turns the heading left
                // in either case.
                ProcessTurnLeft();
                break;
                case PathType.TurnRight:
                laneGroupType = ELaneGroup.ELaneGroupSecond;
                ProcessTurnRight();
                break;
                case PathType.Split:
                laneGroupType = ProcessSplitAfterMainLane();
                break;
            }

            //Disable the turn colliders for this spline now
            chunk.DisableTurnColliders();
            
            TerrainPool.Instance.SetNextLaneGroup(laneGroupType);
            break;

            case ELaneGroup.ELaneGroupSecond:
            TerrainPool.Instance.SetNextLaneGroup(ELaneGroup.ELaneGroupThird);
            // After the group change, the lane positions jump to the start of the new paths.
            AlignSplinePos();
            break; 
            
            case ELaneGroup.ELaneGroupThird:
            TerrainPool.Instance.SetNextPiecePath();
            break;
            
            case ELaneGroup.ELaneGroupSplitLeft:
            TerrainPool.Instance.SetNextPiecePath();
            break;
            
            case ELaneGroup.ELaneGroupSplitRight:
            TerrainPool.Instance.SetNextPiecePath();
            break;
            
            case ELaneGroup.ELaneGroupTurnLeft:
            TerrainPool.Instance.SetNextLaneGroup(ELaneGroup.ELaneGroupSplitLeft);
            AlignSplinePos();
            break; 
            
            case ELaneGroup.ELaneGroupTurnRight:
            TerrainPool.Instance.SetNextLaneGroup(ELaneGroup.ELaneGroupSplitRight);
            AlignSplinePos();
            break; 
        }
    }

    public void AlignSplinePos()
    {
        // Snaps each lane that exists in the current group to the first point of its path; lanes
        // the group lacks keep their old positions. Callers use it right after SetNextLaneGroup or
        // SetNextPiecePath, so MoveOnPath starts from the new spline.
        LaneGroup currentGroup = TerrainPool.Instance.GetCurrentLaneGroup();
        if (currentGroup.HasCenterLane())
        {
            posLaneCenter = currentGroup.pathCenter.path[0];
        }
        
        if (currentGroup.HasLeftLane())
        {
            posLaneLeft = currentGroup.pathLeft.path[0];
        }
        
        if (currentGroup.HasRightLane())
        {
            posLaneRight = currentGroup.pathRight.path[0];
        }
    }

    ELaneGroup ProcessSplitAfterMainLane()
    {
        // Picks the branch of a T-split from the queued turn and tells the level generator which
        // way was taken. With no turn queued, the character takes an ordinary hit and is sent
        // right.
        ELaneGroup laneGroupType = ELaneGroup.ELaneGroupRoot;
        switch (m_lastTurnCommand)
        {
            case EPlayerCommand.eTurnLeft:
            laneGroupType = ELaneGroup.ELaneGroupTurnLeft;

            MonoSingleton<LevelGenerator>.Instance.SplitTDirection = PathType.TurnLeft;
            TurnLeft();

			//just let the camera know about the direction
            MonoSingleton<CameraLogic>.Instance.TurnLeft();
            break;
            
            case EPlayerCommand.eTurnRight:
            laneGroupType = ELaneGroup.ELaneGroupTurnRight;

            MonoSingleton<LevelGenerator>.Instance.SplitTDirection = PathType.TurnRight;
            TurnRight();

			//just let the camera know about the direction
			MonoSingleton<CameraLogic>.Instance.TurnRight();
            break;

            default:
            laneGroupType = ELaneGroup.ELaneGroupTurnRight;
            MonoSingleton<LevelGenerator>.Instance.SplitTDirection = PathType.TurnRight;
            m_eHitAudioType = EHitAudioType.Generic;
            AliveAfterHit(false, true);
            TurnRight();
            //yea , the the camera will be slewt
			MonoSingleton<CameraLogic>.Instance.TurnRight();
            break;
        }
        // Cleared in every case, once the branch is chosen.
        MonoSingleton<LevelGenerator>.Instance.WaitOnTSplit = false;
        return laneGroupType;
    }

    void ProcessSplitPaths(ELaneGroup LaneType, PathType pieceType, PathElement chunk)
    {
        switch (LaneType)
        {
            // From the root group, each split path marker moves on to the second group. The turn
            // markers also apply the turn, or a hit if it was not queued. SplitPathEnd also snaps
            // the lanes and asks game logic to return to SimpleRun next.
            case ELaneGroup.ELaneGroupRoot:
                ELaneGroup laneGroupType = ELaneGroup.ELaneGroupRoot;
                switch (pieceType)
                {
				case PathType.SplitPathStart:
						TerrainPool.Instance.SetNextLaneGroup(ELaneGroup.ELaneGroupSecond);
						break;
					
					case PathType.SplitPathTurnRight:
						TerrainPool.Instance.SetNextLaneGroup(ELaneGroup.ELaneGroupSecond);
						ProcessTurnRight();
						break;
						
				case PathType.SplitPathTurnLeft:
						TerrainPool.Instance.SetNextLaneGroup(ELaneGroup.ELaneGroupSecond);
						ProcessTurnLeft();
						break;
					
					case PathType.SplitPathEnd:
						TerrainPool.Instance.SetNextLaneGroup(ELaneGroup.ELaneGroupSecond);
						AlignSplinePos();
                        MonoSingleton<GameLogic>.Instance.SetNextState("SimpleRun");
						break;

					default:
						TerrainPool.Instance.SetNextPiecePath();
                        break;
                }
                break;

            // In the second group the path always advances first. At SplitPathStart, a character
            // in the centre lane is switched to the right lane; with no lane blend running,
            // LerpSideStep then places it straight on the right lane position.
            case ELaneGroup.ELaneGroupSecond:
                TerrainPool.Instance.SetNextPiecePath();
                switch (pieceType)
                {
					case PathType.SplitPathStart:
							if (m_ePlayerLane == EPlayerLane.eCenterLane)
								m_ePlayerLane = EPlayerLane.eRightLane;
							break;

					default:
							AlignSplinePos();
							break;
			    }
			break;
        }
    }

    void ProcessZipLineSplines(ELaneGroup LaneType, PathType pieceType, PathElement chunk)
    {
        switch (LaneType)
        {
            // From the root group, Zip_Start enters the ZipLine game state, resets to the centre
            // lane and moves on to the second group, and Zip_End also moves on to the second
            // group. Curve pieces turn playerForward by 45 degrees without changing group.
            case ELaneGroup.ELaneGroupRoot:
                switch (pieceType)
                {
                    // Hook up the z line
                    case PathType.Zip_Start:
						m_GameLogic.m_gameStates.TriggerState("ZipLine");
                		TerrainPool.Instance.SetNextLaneGroup(ELaneGroup.ELaneGroupSecond);
                		m_ePlayerLane = EPlayerLane.eCenterLane;
						break;
                    case PathType.Zip_End:
						//we're not on the zip line anymore
						TerrainPool.Instance.SetNextLaneGroup(ELaneGroup.ELaneGroupSecond);
						break;
					case PathType.Zip_Curve_Left:
						//then the player will be slightly turned to left
						playerForward = (Quaternion.Euler(0, -45, 0) * playerForward);
						TerrainPool.Instance.SetNextPiecePath();
						break;
					case PathType.Zip_Curve_Right:
						playerForward = (Quaternion.Euler(0, 45, 0) * playerForward);
						TerrainPool.Instance.SetNextPiecePath();
						break;
                    default:
                        TerrainPool.Instance.SetNextPiecePath();
                        break;
                }
                break;

            // In the second group, Zip_Start moves on to the third group, and Zip_End moves to the
            // next path and snaps the lanes to it.
            case ELaneGroup.ELaneGroupSecond:
                switch (pieceType)
                {
                    case PathType.Zip_Start:
                        TerrainPool.Instance.SetNextLaneGroup(ELaneGroup.ELaneGroupThird);
                        break;
                    case PathType.Zip_End:
                        TerrainPool.Instance.SetNextPiecePath();
                        AlignSplinePos();
                        break;
                    default:
                        TerrainPool.Instance.SetNextPiecePath();
                        break;
                }
                break;

            // Second zipline in the level section
            case ELaneGroup.ELaneGroupThird:
                switch (pieceType)
                {
                    case PathType.Zip_Start:
						// Triggers the ZipLine game state again but stays in the third group, only
						// moving to the next path.
						m_GameLogic.m_gameStates.TriggerState("ZipLine");
                        TerrainPool.Instance.SetNextPiecePath();
                        break;
                    default:
                        TerrainPool.Instance.SetNextPiecePath();
                        break;
                }
                break;
        }
    }
    

    private void ProcessAttack()
    {
        // An attack command is always consumed, but during an action sequence it starts no
        // animation.
        if (m_ePlayerCommand == EPlayerCommand.eAttack)
        {
            if (!MonoSingleton<GameLogic>.Instance.IsInState("ActionSequence"))
                m_playerStates.TriggerState("Attack");
            m_ePlayerCommand = EPlayerCommand.eNone;
        }
    }

	/// <summary>
	/// Processes the jump.
	/// </summary>
    public void ProcessJump()
    {
        if (m_ePlayerCommand == EPlayerCommand.eJump)
        {
            // Action sequences use their own jump state; elsewhere the regular Jump state fires.
            if (MonoSingleton<GameLogic>.Instance.IsInState("ActionSequence"))
                m_playerStates.TriggerState("ActionSequence_Jump");
            else
                m_playerStates.TriggerState("Jump");
            m_ePlayerCommand = EPlayerCommand.eNone;

            // Each jump reports one M_JUMP unit to the task manager.
            TaskInfoSend info = new TaskInfoSend(TaskType.M_JUMP, 1.0f);
            MonoSingleton<TaskToDoManager>.Instance.BroadcastMessage("UpdateTaskInfo", info);
        }
    }

	/// <summary>
	/// Processes the slide.
	/// </summary>
    public void ProcessSlide()
    {
        if (m_ePlayerCommand == EPlayerCommand.eSlideDown)
        {
            // Same pattern for slides: an action sequence slide state or the regular Slide, then
            // one M_SLIDE unit reported.
            if (MonoSingleton<GameLogic>.Instance.IsInState("ActionSequence"))
                m_playerStates.TriggerState("ActionSequence_Slide");
            else
                m_playerStates.TriggerState("Slide");
            m_ePlayerCommand = EPlayerCommand.eNone;

            TaskInfoSend info = new TaskInfoSend(TaskType.M_SLIDE, 1.0f);
            MonoSingleton<TaskToDoManager>.Instance.BroadcastMessage("UpdateTaskInfo", info);
        }
    }

	/// <summary>
	/// Processes the right.
	/// </summary>
    public void ProcessRight()
    {
        // Does nothing when already in the right lane, and the command then stays pending. From
        // the left lane the move goes to the centre with zero offset. From the centre, the target
        // is playerForward turned 90 degrees right and scaled by laneWidth: forward (0, 0, 1) with
        // laneWidth 1 gives (1, 0, 0).
        if (m_ePlayerCommand == EPlayerCommand.eMoveRight && m_ePlayerLane != EPlayerLane.eRightLane)
        {

            // Right from Left Pos
            if (m_ePlayerLane == EPlayerLane.eLeftLane)
            {
                m_targetSideOffset = new Vector3(0f, 0f, 0f);
                m_targetOffset = 0;
                m_ePlayerLane = EPlayerLane.eCenterLane;
                m_laneLerp = ESideLaneLerp.LeftToCenter;
            }
            else 	//Center Position
            {
                m_targetSideOffset = Quaternion.Euler(0, 90, 0) * playerForward;
                m_targetSideOffset.Normalize();
                m_targetSideOffset *= laneWidth;
                m_targetOffset = laneWidth;

                m_ePlayerLane = EPlayerLane.eRightLane;
                m_laneLerp = ESideLaneLerp.CenterToRight;
            }
            // Resetting the blend factor to zero makes LerpSideStep run the chosen lane blend from
            // its start.
            m_sideVel = 0;
            m_ePlayerCommand = EPlayerCommand.eNone;
        }
    }

	/// <summary>
	/// Processes the left.
	/// </summary>
    public void ProcessLeft()
    {
        // Mirror of ProcessRight: from the right lane to the centre, or from the centre to the
        // left lane at playerForward turned 90 degrees left times laneWidth.
        if (m_ePlayerCommand == EPlayerCommand.eMoveLeft && m_ePlayerLane != EPlayerLane.eLeftLane)
        {
            if (m_ePlayerLane == EPlayerLane.eRightLane)
            {
                m_laneLerp = ESideLaneLerp.RightToCenter;
                m_ePlayerLane = EPlayerLane.eCenterLane;
            }
            else
            {
                m_targetSideOffset = Quaternion.Euler(0, -90, 0) * playerForward;
                m_targetSideOffset.Normalize();
                m_targetSideOffset *= laneWidth;
                m_targetOffset = -laneWidth;
                m_ePlayerLane = EPlayerLane.eLeftLane;
                m_laneLerp = ESideLaneLerp.CenterToLeft;
            }

            m_sideVel = 0;
            m_ePlayerCommand = EPlayerCommand.eNone;
        }
    }

	/// <summary>
	/// Processes the forward.
	/// </summary>
    public void ProcessForward()
    {
        // Action sequence positions step one at a time: backward goes to centre, and centre goes
        // forward by ActionSequenceMovement along playerForward, giving (0, 0, 4) with the default
        // 4 and forward (0, 0, 1).
        if (m_ePlayerCommand == EPlayerCommand.eMoveForward && m_eActionSeqPos != EPlayerActionSeqPosition.eForward)
        {
            if (m_eActionSeqPos == EPlayerActionSeqPosition.eBackward)
            {
                m_targetSideOffset = Vector3.zero;
                m_eActionSeqPos = EPlayerActionSeqPosition.eCenter;
            }
            else
            {
                m_targetSideOffset = playerForward;
                m_targetSideOffset.Normalize();
                m_targetSideOffset *= ActionSequenceMovement;
                m_eActionSeqPos = EPlayerActionSeqPosition.eForward;
            }

            // Rebuilds the two-point path that ActionSequence_OnUpdate follows, from the origin to
            // the new target, and restarts its progress at zero.
            offsetPosPath.Clear();
            offsetPosPath.Add(Vector3.zero);
            offsetPosPath.Add(m_targetSideOffset);
            offsetRefPoint = 0;

            m_ePlayerCommand = EPlayerCommand.eNone;
            m_playerStates.TriggerState("ActionSequence_Forward");
        }
    }

	/// <summary>
	/// Processes the backward.
	/// </summary>
    public void ProcessBackward()
    {
        // Same stepping in reverse: forward returns to centre, and centre moves
        // ActionSequenceMovement against playerForward.
        if (m_ePlayerCommand == EPlayerCommand.eMoveBackward && m_eActionSeqPos != EPlayerActionSeqPosition.eBackward)
        {
            if (m_eActionSeqPos == EPlayerActionSeqPosition.eForward)
            {
                m_targetSideOffset = Vector3.zero;
                m_eActionSeqPos = EPlayerActionSeqPosition.eCenter;
            }
            else
            {
                m_targetSideOffset = playerForward;
                m_targetSideOffset.Normalize();
                m_targetSideOffset *= -(ActionSequenceMovement);
                m_eActionSeqPos = EPlayerActionSeqPosition.eBackward;
            }

            offsetPosPath.Clear();
            offsetPosPath.Add(Vector3.zero);
            offsetPosPath.Add(m_targetSideOffset);
            offsetRefPoint = 0;

            m_ePlayerCommand = EPlayerCommand.eNone;
            m_playerStates.TriggerState("ActionSequence_Backward");
        }
    }
    
	/// <summary>
	/// Processes the turn right.
	/// </summary>
    private void ProcessTurnRight()
    {
        
        // On a turn piece, reaching the end without a right turn queued counts as a hit, as in
        // ProcessTurnLeft. The turn itself always happens.
        if (m_lastTurnCommand != EPlayerCommand.eTurnRight)
        {
            m_eHitAudioType = EHitAudioType.Generic;
            AliveAfterHit(false, true);
        }
        TurnRight();
    }
    
	/// <summary>
	/// Processes the turn left.
	/// </summary>
    private void ProcessTurnLeft()
    {
        if (m_lastTurnCommand != EPlayerCommand.eTurnLeft)
        {
            m_eHitAudioType = EHitAudioType.Generic;
            AliveAfterHit(false, true);
        }
        TurnLeft();
    }

	/// <summary>
	/// Interpolates between divisions when moving from side to side.
	/// </summary>
    public void LerpSideStep()
    {
        // With swipe steering, the blend factor grows by deltaTime * sideLerp each frame until it
        // reaches 1, and then the blend ends. With the default 5 at 60 fps that is about 0.083 per
        // frame, so a lane change takes about 12 frames. With tilt steering, OnPlayerTiltRun sets
        // the factor instead.
        if (!InputManager.Instance.useTiltForRun)
        {
			if (m_sideVel >= 1)
                m_laneLerp = ESideLaneLerp.None;
			else
			{
                m_sideVel += Time.deltaTime * (sideLerp);
            }
        }


		// Vector3.Lerp clamps its factor to the range 0 to 1, so a factor slightly above 1 still
		// lands exactly on the target lane.
		switch (m_laneLerp)
		{
            case ESideLaneLerp.CenterToLeft:
                m_currentSplinePos = Vector3.Lerp(posLaneCenter, posLaneLeft, m_sideVel);
                break;

            case ESideLaneLerp.CenterToRight:
                m_currentSplinePos = Vector3.Lerp(posLaneCenter, posLaneRight, m_sideVel);
                break;

            case ESideLaneLerp.RightToCenter:
                m_currentSplinePos = Vector3.Lerp(posLaneRight, posLaneCenter, m_sideVel);
                break;

            case ESideLaneLerp.LeftToCenter:
                m_currentSplinePos = Vector3.Lerp(posLaneLeft, posLaneCenter, m_sideVel);
                break;

			default:
                // With no blend running, the character sits exactly on its lane's spline position.
                switch (m_ePlayerLane)
                {
                    case EPlayerLane.eCenterLane:
                        m_currentSplinePos = posLaneCenter;
                    break;
                    case EPlayerLane.eLeftLane:
                        m_currentSplinePos = posLaneLeft;
                    break;
                    case EPlayerLane.eRightLane:
                        m_currentSplinePos = posLaneRight;
                    break;
                }
            break;
        }
    }

	/// <summary>
	/// Aliving status after getting hit.
	/// </summary>
	/// <param name="bEnemy">if set to <c>true</c> [b enemy].</param>
	/// <param name="isAlive">if set to <c>true</c> [is alive].</param>
    void AliveAfterHit(bool bEnemy, bool isAlive = true)
    {
		// isAlive false means an instant kill. While health remains, FenixWings cancel an instant
		// kill, and a FenixShield absorbs one ordinary hit and is used up. Both return before the
		// invulnerability check, so neither triggers the damage reaction.
		if( MonoSingleton<PlayerHealth>.Instance.Health > 0 )
		{
			if (!isAlive) // instant kill
            {
                if (MonoSingleton<PlayerConsumablesManager>.Instance.IsConsumableActivated(Consumable.EType.FenixWings))
                    return;
            }
            else if (MonoSingleton<PlayerConsumablesManager>.Instance.IsConsumableActivated(Consumable.EType.FenixShield))
            {
				MonoSingleton<PlayerConsumablesManager>.Instance.RemoveActivated(Consumable.EType.FenixShield);
				
				if (MonoSingleton<PlayerConsumablesManager>.Instance.fxRangerShield != null)
				{
					MonoSingleton<PlayerConsumablesManager>.Instance.fxRangerShield.SetActive(false);
					MonoSingleton<HudManager>.Instance.guiRangerShield.SetActive(false); //Hacky, should be automatically handled
                    MonoSingleton<PlayerConsumablesManager>.Instance.PowerUpFxFade();
				}
                return;
            }

            // An invulnerable character takes no damage and also skips
            // CheckProgressionAfterDamage, so no damage animation or challenge reset happens.
            if (m_isInvulnerable)
                return;

            // hit event
            MonoSingleton<PlayerSpeed>.Instance.OnHit();
            
            // Plays the sound the caller chose through m_eHitAudioType before health changes.
            PlayHitAudio();
            
            if (isAlive == false)
            {
                MonoSingleton<PlayerHealth>.Instance.EnableWound = true;
                // An instant kill removes the profile's maximum health in one step; an ordinary
                // hit removes 1.
                MonoSingleton<PlayerHealth>.Instance.DecreaseHealth(SaveGameManager.Instance.PlayerSlot.MaxHealth);
            }
            else
            {
                MonoSingleton<PlayerHealth>.Instance.DecreaseHealth(1);
            }
        }
        // Also reached when health was already zero or less, so a hit on a dead character runs the
        // death handling again.
        CheckProgressionAfterDamage();
    }	

	/// <summary>
	/// Called when player is poisoned by a gas cloud enemy
	/// </summary>
	public void Poisoned()
	{
		// Starts an invulnerability window with no health change, then runs the same progression
		// handling as a hit; that handling starts its own window too while health remains.
		StartCoroutine(SetInvulnerable(m_invulnerableTimer, true));
        CheckProgressionAfterDamage();
	}

	/// <summary>
	/// Sets state to accomodate being hit
	/// </summary>
    private void CheckProgressionAfterDamage()
    {
        // Every damage event, whatever the remaining health, resets the no-damage daily challenge
        // and lowers the calm balance.
        DailyChallengesManager.Instance.ResetChallenge(EDailyChallengeType.RunCertainDistanceWithoutDamage);

        MonoSingleton<CalmBalance>.Instance.Decrease();

        #region Achievements
        if (MonoSingleton<AchievementManager>.Instance != null)
        {
            MonoSingleton<AchievementManager>.Instance.UpdateAchievement(EAchievementType.RangerReflex,
                EAchievementEvent.RangerReflexResetDistance, 0, 0);

            MonoSingleton<AchievementManager>.Instance.UpdateAchievement(EAchievementType.LightningReflexes,
                EAchievementEvent.LightningReflexesDamage, 0, 0);

            MonoSingleton<AchievementManager>.Instance.UpdateAchievement(EAchievementType.SwiftLikeTheWind,
                EAchievementEvent.SwiftLikeTheWindDamage, 0, 0);
        }
        #endregion
        // While health remains, the character gets m_invulnerableTimer seconds of invulnerability
        // and the damage animation that matches the game state. Action sequences clear their own
        // no-hurt flag, and all other states clear RunningWithoutHurt.
        if (MonoSingleton<PlayerHealth>.Instance.Health > 0)
        {
            StartCoroutine(SetInvulnerable(m_invulnerableTimer, true));
            switch (MonoSingleton<GameLogic>.Instance.GetCurrentStateName())
            {
                case "SimpleRun":
                case "SideView":
                case "SplitPath":
                    m_playerStates.TriggerState("Damage");
                    MonoSingleton<PlayerProgressionManager>.Instance.RunningWithoutHurt = false;
                    break;
                case "FreeFall":
                    m_playerStates.TriggerState("FreeFall_Damage");
                    MonoSingleton<PlayerProgressionManager>.Instance.RunningWithoutHurt = false;
                    break;

                case "ActionSequence":
                    m_playerStates.TriggerState("ActionSequence_Damage");
                    MonoSingleton<PlayerProgressionManager>.Instance.ActionSequenceWithoutHurt = false;
                    break;
                case "ZipLine":
                    m_playerStates.TriggerState("ZipLine_Damage");
                    MonoSingleton<PlayerProgressionManager>.Instance.RunningWithoutHurt = false;
                    break;
                default:
                    MonoSingleton<PlayerProgressionManager>.Instance.RunningWithoutHurt = false;
                    break;
            }
        }
        else
        {
            //now its dead so remember this last state
            MonoSingleton<GameLogic>.Instance.DieStateName = MonoSingleton<GameLogic>.Instance.GetCurrentStateName();
            // The state name stored just above picks the death animation, and a state not listed
            // triggers none; SetInvulnerable later reads that stored name to decide on the ground
            // effect.
            switch (MonoSingleton<GameLogic>.Instance.GetCurrentStateName())
            {
                case "SimpleRun":
                case "SideView":
                case "SplitPath":
                    m_playerStates.TriggerState("Dead");
                    break;
                case "FreeFall":
                    m_playerStates.TriggerState("FreeFall_Dead");
                    break;
                case "ActionSequence":
                    m_playerStates.TriggerState("ActionSequence_Dead");
                    break;
                case "ZipLine":
                    m_playerStates.TriggerState("ZipLine_Dead");
                    break;
            }
        }
    }

	/// <summary>
	/// Sets invulnerability.
	/// </summary>
	/// <param name="time">How long player will stay invulnerable.</param>
	/// <param name="bActivateGroundFX">if set to <c>true</c> [b activate ground fx].</param>
	/// <returns></returns>
    IEnumerator SetInvulnerable(float time, bool bActivateGroundFX = true)
    {
        // Sets the flag and starts the armour flash for time seconds. WaitForSeconds uses scaled
        // time, so a time scale of 0.5 doubles the real duration.
        Debug.Log("SetInvulnerable 1"+Time.timeScale+" time ="+time);
        m_isInvulnerable = true;

        FlashPlayerArmor(true);
        
        if (bActivateGroundFX)
        {
            // The ground effect is hidden rather than shown when either the current state or the
            // stored death state is FreeFall or ZipLine.
            if (MonoSingleton<GameLogic>.Instance.DieStateName == "FreeFall"
            || MonoSingleton<GameLogic>.Instance.DieStateName == "ZipLine"
            || MonoSingleton<GameLogic>.Instance.GetCurrentStateName() == "FreeFall"
            || MonoSingleton<GameLogic>.Instance.GetCurrentStateName() == "ZipLine")
            {
                if (fxInvulnerableGround != null)
                    fxInvulnerableGround.SetActive(false);
            }
            else
            {
                if (fxInvulnerableGround != null)
                    fxInvulnerableGround.SetActive(true);
            }
        }
        yield return new WaitForSeconds(time);

        // When the wait ends, the flag, the flash and the ground effect are all turned off.
        m_isInvulnerable = false;
        
        FlashPlayerArmor(false);

        if (fxInvulnerableGround != null)
            fxInvulnerableGround.SetActive(false);
    }

	/// <summary>
	/// Flashes the player armor.
	/// </summary>
	/// <param name="start">if set to <c>true</c> [start].</param>
	private void FlashPlayerArmor(bool start)
    {
        // Needs m_TargetRenderer; without it only a warning is logged, and the invulnerability
        // itself still applies.
        if (m_TargetRenderer == null)
        {
            Debug.LogWarning("no target renderer for player");
            return;
        }

        if (start)
        {
            // The material's _DamageColor is saved before the tween swings it towards white every
            // 0.1 seconds, and the stop branch restores the saved colour, so a start must come
            // before its stop.
            initColor = m_TargetRenderer.renderer.material.GetColor("_DamageColor");
            iTween.ColorTo(m_TargetRenderer, iTween.Hash("r", 1, "g", 1, "b", 1, "looptype", iTween.LoopType.pingPong, "time", 0.1, "name", "ArmorFlash", "NamedColorValue", "_DamageColor"));
        }
        else
        {
            iTween.StopByName(m_TargetRenderer, "ArmorFlash");
            m_TargetRenderer.renderer.material.SetColor("_DamageColor", initColor);
        }
    }

    #region Turn Events
    public void TurnLeft()
    {
        // Finishes a left turn. It leaves the Turn animation state, stops the dust, and turns the
        // heading 90 degrees left, from (0, 0, 1) to (-1, 0, 0). It then clears the pending and
        // the remembered turn so the next piece can accept a new one.
        m_playerStates.ExitState("Turn");
        if (dustFxLeft != null && dustFxRight != null)
        {
            dustFxLeft.particleSystem.Stop();
            dustFxRight.particleSystem.Stop();
        }
        playerForward = Quaternion.Euler(0, -90, 0) * playerForward;
        m_ePlayerCommand = EPlayerCommand.eNone;
        m_lastTurnCommand = EPlayerCommand.eNone;
        m_bCanTurn = false;
        
        PlayTurnAudio();
        
        // Recomputes the lane offset for the new heading.
        RepositionOffset();
    }

    public void TurnRight()
    {
        // Same steps for a right turn, with the heading turned 90 degrees right, from (0, 0, 1) to
        // (1, 0, 0).
        m_playerStates.ExitState("Turn");
        if (dustFxLeft != null && dustFxRight != null)
        {
            dustFxLeft.particleSystem.Stop();
            dustFxRight.particleSystem.Stop();
        }

        playerForward = Quaternion.Euler(0, 90, 0) * playerForward;
        m_ePlayerCommand = EPlayerCommand.eNone;
        m_lastTurnCommand = EPlayerCommand.eNone;
        m_bCanTurn = false;
        PlayTurnAudio();
        RepositionOffset();
    }
    
    void RepositionOffset()
    {
        // Expresses the current lane again as an offset of laneWidth across the new heading, and
        // copies it straight into m_sideOffset so no blend is needed across the turn.
        switch (m_ePlayerLane)
        {
            case EPlayerLane.eCenterLane:
                m_targetSideOffset = Vector3.zero;
                break;
            
            case EPlayerLane.eRightLane:
                m_targetSideOffset = Quaternion.Euler(0, 90, 0) * playerForward;
                m_targetSideOffset.Normalize();
                m_targetSideOffset *= laneWidth;
                break;

            case EPlayerLane.eLeftLane:
                m_targetSideOffset = Quaternion.Euler(0, -90, 0) * playerForward;
                m_targetSideOffset.Normalize();
                m_targetSideOffset *= laneWidth;
                break;
        }
        //fixing an offset bug..
        m_sideOffset = m_targetSideOffset;
    }
    #endregion

    #region Trigger Handling
    // NOTE : The triggers in child id 1 are collidables trigger events and Child id 0 are simply events!
    // See Prefabs/Gameplay/childPlayerController to see how it's done
	public void HandleEnterTrigger(int iChildId, Collider other)
	{
	    // Events from child 1 are ignored unless the collider is tagged BonusItem. Otherwise the
	    // collider's name picks a reaction, and its tag is then checked in a separate switch, so
	    // one collider can match both.
	    if (iChildId == 1 && other.tag != "BonusItem")
            return;

        switch (other.name)
        {
            case "inputZone":
            // Opens the window in which a horizontal swipe queues a turn instead of a lane change;
            // leaving the zone or finishing a piece closes it.
            m_bCanTurn = true;
            break;

            case "EnterWallRunLeft":
            // 0 marks a left wall-run zone and 1 a right one; OnDrag uses this to queue a wall
            // run, and leaving the zone resets it to -1.
            m_fWallRunType = 0.0f;
            break;

            case "EnterWallRunRight":
            m_fWallRunType = 1.0f;
            break;
				
            case "TurnRight":
            MonoSingleton<CameraLogic>.Instance.TurnRight();
            break;
				
            case "TurnLeft":
            MonoSingleton<CameraLogic>.Instance.TurnLeft();
            break;
				

            //its what happens if the player hits a wall - or should
            case "triggerJumpDeath":
            // DeadType picks the death animation variant before the instant kill. With FenixWings
            // active, AliveAfterHit takes no health, and the wings are used up when the trigger is
            // left.
            Debug.Log("triggerJumpDeath : DieStateName :: "+MonoSingleton<GameLogic>.Instance.DieStateName+
            "CurrentState :: "+MonoSingleton<GameLogic>.Instance.GetCurrentStateName());
            m_playerStates.SetFloat("DeadType", 1.0f);
            AliveAfterHit(false, false);
            break;

            case "triggerJumpDeath_Skipjack":
            m_playerStates.SetFloat("DeadType", 2.0f);
            AliveAfterHit(false, false);
            break;

            case "triggerJump": 
            m_eHitAudioType = EHitAudioType.Generic;
            AliveAfterHit(false, true);
            break;

            case "triggerSlide": 
            m_eHitAudioType = EHitAudioType.Generic;
            AliveAfterHit(false, true);
            break;

            case "triggerJumpSlide": 
            m_eHitAudioType = EHitAudioType.Generic;
            AliveAfterHit(false, true);
            break;

            case "triggerFreeFallObstacle": 
            // Free fall rocks use their own hit sound.
            m_eHitAudioType = EHitAudioType.FreeFallRock;
            AliveAfterHit(false, true);
            break;

            case "triggerFreeFallEnd":
            // Reaching the end of the free fall area starts the FreeFall_Out animation state; the
            // game state change comes from the FreeFallEnd piece in ProcessNextSpline.
            m_playerStates.TriggerState("FreeFall_Out");
            break;

            case "triggerEndZipLine":
            // The zip line animation state is exited as soon as its end trigger is entered.
            m_playerStates.ExitState("ZipLine");
            break;

            // Get hit in the chest or legs
            case "Enemy":
            case "Enemy2":
            // An enemy touched during the Attack state does no damage. Otherwise the enemy is told
            // it hit the player, and an ordinary hit follows with no hit sound type set here.
            if (!m_playerStates.IsInState("Attack"))
            {
                Enemy enemy = other.GetComponent<Enemy>();
                if (enemy)
                    enemy.OnPlayerHit();
                AliveAfterHit(true, true);
            }
            break;

            case "GasCloud(Clone)": 
            m_eHitAudioType = EHitAudioType.Ammo;
            AliveAfterHit (true);
            break;

            // Ammo colliders are destroyed after the hit so they cannot hit again, and the
            // matching impact effect plays.
            case "FX_GunnerAmmo":
            m_eHitAudioType = EHitAudioType.Ammo;
            AliveAfterHit(true, true);
            gunnerAmmoFx.Play();
            Destroy(other.gameObject);
            break;

            case "FX_DroneRedAmmo":
            m_eHitAudioType = EHitAudioType.Ammo;
            AliveAfterHit(true, true);
            droidRedAmmoFx.Play();
            Destroy(other.gameObject);
            break;

            case "FX_DroneYellowAmmo":
            m_eHitAudioType = EHitAudioType.Ammo;
            AliveAfterHit(true, true);
            droidYellowAmmoFx.Play();
            Destroy(other.gameObject);
            break;

            case "FX_DronePurpleAmmo":
            m_eHitAudioType = EHitAudioType.Ammo;
            AliveAfterHit(true, true);
            gunnerAmmoFx.Play();
            Destroy(other.gameObject);
            break;

            case "FX_DroneTrainingAmmo":
            m_eHitAudioType = EHitAudioType.Ammo;
            AliveAfterHit(true, true);
            Destroy(other.gameObject);
            break;

            case "ScavengerCutlass":
            m_eHitAudioType = EHitAudioType.EnemyCutlass;
            AliveAfterHit(true, true);
            Destroy(other.gameObject);
            break;

            case "ActionSeqObstacle":
            m_eHitAudioType = EHitAudioType.Generic;
            AliveAfterHit(true, true);
            Destroy(other.gameObject);
            break;

            case "ActionSeqEnemy":
            AliveAfterHit(true, true);
            break;

            // UrsaCollider is an instant kill, with no hit sound type set.
            case "UrsaCollider":
            AliveAfterHit(false, false);
            break;

            case "ZipDamage":
            m_eHitAudioType = EHitAudioType.Generic;
            AliveAfterHit(true, true);
            break;

            // Actions stay disabled while inside this zone, and OnTap and OnDrag ignore input
            // until it is left.
            case "DisableActions":
            m_canDoActions = false;
            break;

            case "Begin_no_health_damage":
            MonoSingleton<PlayerHealth>.Instance.TutorialMode = true;
            break;

            case "End_no_health_damage":
            MonoSingleton<PlayerHealth>.Instance.TutorialMode = false;
            break;
            
            default:
            break;
        } //switch

        switch(other.tag)
        {
            // Any collider tagged Projectile counts as an ammo hit, on top of whatever its name
            // matched above.
            case "Projectile":
            m_eHitAudioType = EHitAudioType.Ammo;
            AliveAfterHit(true, true);
            break;
            case "BonusItem":
            // With the credit magnet active, items are collected through child 1's trigger, and
            // otherwise only through child 0, so each item is collected through one child only.
            if (MonoSingleton<PlayerConsumablesManager>.Instance.IsConsumableActivated(Consumable.EType.CreditMagnet))
            {
                if (iChildId == 1)
                {
                    BonusItem bi = other.gameObject.GetComponent<BonusItem>();
                    OnBonusItemCollected(bi);
                }
            }
            else
            {
                if (iChildId == 0)
                {
                    BonusItem bi = other.gameObject.GetComponent<BonusItem>();
                    OnBonusItemCollected(bi);
                }
            }
            break;
            
            default:
            break;
        } //switch

    } // hande enter

	public void HandleExitTrigger(int iChildId, Collider other)
	{
	    // Same filter as on enter: child 1 only reports colliders tagged BonusItem, and no exit
	    // case handles those.
	    if (iChildId == 1 && other.tag != "BonusItem")
            return;

        switch (other.name)
        {
            case "inputZone":
            m_bCanTurn = false;
            break;

            case "EnterWallRunLeft":
            case "EnterWallRunRight":
            // A wall run starts when the zone is left, only if the matching wall-run command is
            // queued and the character is in that side's lane; the command and the zone type are
            // cleared either way.
            if (m_ePlayerCommand == EPlayerCommand.eWallRunLeft)
            {
                if (m_ePlayerLane == EPlayerLane.eLeftLane)
                {
                    m_playerStates.SetFloat("WallRunType", m_fWallRunType);
                    m_playerStates.TriggerState("WallRun");
                    PlayStartWallRunAudio();
                }
            }
            else if (m_ePlayerCommand == EPlayerCommand.eWallRunRight)
            {
                if (m_ePlayerLane == EPlayerLane.eRightLane)
                {
                    m_playerStates.SetFloat("WallRunType", m_fWallRunType);
                    m_playerStates.TriggerState("WallRun");
                    PlayStartWallRunAudio();
                }
            }
            m_ePlayerCommand = EPlayerCommand.eNone;
            m_fWallRunType = -1;

            #region Achievements
            // VerticalRunner is updated on leaving any wall-run zone, whether or not a wall run
            // started.
            if (MonoSingleton<AchievementManager>.Instance != null)
                MonoSingleton<AchievementManager>.Instance.UpdateAchievement(EAchievementType.VerticalRunner, EAchievementEvent.DefaultEvent, 0, 0);
            #endregion
            break;

            case "DisableActions":
            m_canDoActions = true;
            break;

            case "triggerJumpDeath":
            // Leaving a death trigger while FenixWings are active uses up the wings; AliveAfterHit
            // already skipped the instant kill on entry.
            if (MonoSingleton<PlayerConsumablesManager>.Instance.IsConsumableActivated(Consumable.EType.FenixWings))
            {
                MonoSingleton<PlayerConsumablesManager>.Instance.RemoveActivated(Consumable.EType.FenixWings);
				
				if (MonoSingleton<PlayerConsumablesManager>.Instance.fxRangerWings != null)
				{
					MonoSingleton<PlayerConsumablesManager>.Instance.fxRangerWings.SetActive(false);
					MonoSingleton<HudManager>.Instance.guiRangerWings.SetActive(false); //Hacky, should be automatically handled
                    MonoSingleton<PlayerConsumablesManager>.Instance.PowerUpFxFade();
				}

                return;
            }
            break;

            case "triggerJumpDeath_Skipjack":
            if (MonoSingleton<PlayerConsumablesManager>.Instance.IsConsumableActivated(Consumable.EType.FenixWings))
            {
                MonoSingleton<PlayerConsumablesManager>.Instance.RemoveActivated(Consumable.EType.FenixWings);
                
				if (MonoSingleton<PlayerConsumablesManager>.Instance.fxRangerWings != null)
				{
					MonoSingleton<PlayerConsumablesManager>.Instance.fxRangerWings.SetActive(false);
					MonoSingleton<HudManager>.Instance.guiRangerWings.SetActive(false); //Hacky, should be automatically handled
                    MonoSingleton<PlayerConsumablesManager>.Instance.PowerUpFxFade();
				}

                return;
            }
            break;

        }//switch
	}
    #endregion
    
    #region Touch Input
    public void OnSwipe(SwipeGesture gesture, GameObject startSwipe)
    {
    }

    public void OnTap(TapGesture gesture, GameObject startTap)
    {
        // A tap queues an attack. A later drag before the next Update can replace it with a jump
        // or slide, because only one command is held.
        if (!m_canDoActions || MonoSingleton<GameLogic>.Instance.Paused)
            return;
        
        m_ePlayerCommand = EPlayerCommand.eAttack;
    }

    void ComputeZipLinePosition()
    {
		//visual feedback for the user side motions on ziplines
        m_zipLineOffset.x = Mathf.Clamp(m_zipLineOffset.x, -1, 1) / 2;
	    // The stored offset is clamped to the range -1 to 1, halved and written back, so 1.6
	    // becomes 0.5, which is the Direction value the animator receives.
	    m_playerStates.m_animator.SetFloat("Direction", m_zipLineOffset.x);
    }

    void ComputeFreeFallPosition()
    {
        // Works in the plane across the heading. The horizontal part used is x when the rounded
        // heading has no x component, and z otherwise, paired with the vertical y.
        float x = 0;
        float y = m_targetSideOffset.y;

        float xdir = Mathf.Round(playerForward.x);
        float zdir = Mathf.Round(playerForward.z);
        
        if (xdir == 0)
            x = m_targetSideOffset.x;
        else
            x = m_targetSideOffset.z;
        
        // Keeps that offset within a circle of radius m_FreeFallMaxMovementRadius: with the
        // default 7, an offset of (6, 6) has a radius of about 8.49 and is scaled back along the
        // same angle to about (4.95, 4.95).
        float rad = Mathf.Sqrt(Mathf.Pow(x, 2) + Mathf.Pow(y, 2));
        if (rad > m_FreeFallMaxMovementRadius)
        {   
            float invAng = Mathf.Atan2(y, x);
            x = Mathf.Cos(invAng) * m_FreeFallMaxMovementRadius;
            y = Mathf.Sin(invAng) * m_FreeFallMaxMovementRadius;

            if (xdir == 0)
            {
                m_targetSideOffset.x = x;
            }
            else
            {
                m_targetSideOffset.z = x;
            }
            m_targetSideOffset.y = y;
        }
            
        // Direction receives x or -x depending on which axis and sign the rounded heading has.
        if (xdir == 1) {
	        m_playerStates.m_animator.SetFloat("Direction",-x);
            
        } else if (xdir == -1) {
	        m_playerStates.m_animator.SetFloat("Direction", x);
            
        } else if (zdir == 1) {
	        m_playerStates.m_animator.SetFloat("Direction", x);
			
        } else if (zdir == -1) {
	        m_playerStates.m_animator.SetFloat("Direction",-x);
        }
    }

    public void OnTilt(Vector3 vTilt)
    {
        // The right-hand direction of the current heading, used to turn sideways tilt into a world
        // offset.
        Vector3 direction = Quaternion.Euler(0, 90, 0) * playerForward;  //need to rotate by 90 from forward and normalize it
        direction.Normalize();

        if (m_GameLogic.IsInState("FreeFall"))
        {   
            // Free fall steers by tilt measured from the stored baseline, adds the result to the
            // target offset, and then clamps it.
            direction *= (vTilt.x - m_vRunTilt.x);
            direction.y = (vTilt.y - m_vRunTilt.y);
            m_targetSideOffset += direction;
            ComputeFreeFallPosition();
        }
        else if (m_GameLogic.IsInState("ZipLine"))
        {   
            ZipLineTilt(vTilt);
        }
        else if (m_GameLogic.IsInState("SimpleRun"))
        {   
            // During SimpleRun, tilt is handled only with tilt steering, outside a wall run and
            // outside a turn input zone; the baseline is recorded only in states not listed here.
            if (InputManager.Instance.useTiltForRun && !m_playerStates.IsInState("WallRun") && !m_bCanTurn)
            {
                OnPlayerTiltRun(vTilt);
                return;
            }
        }
        else
            m_vRunTilt = vTilt;
    }

    /// <summary>
    /// Signed sideways position from tilt, in the same units as laneWidth and kept within plus or
    /// minus laneWidth; ZipLineTilt uses it too.
    /// </summary>
    [HideInInspector]
    public float m_sideDelta = 0;
    /// <summary>
    /// The previous scaled tilt, blended with the new one to smooth steering; shared by the tilt
    /// run and zip line handlers.
    /// </summary>
    float lastFrameTilt = 0;


    public void OnPlayerTiltRun(Vector3 vTilt)
    {
        //simple lane detection.. 
        //center + left + right
        float tooCloseByFactor = 0.5f;

        // Snaps the lane to whichever lane lies within 0.5 of m_sideDelta: with laneWidth 1, 0.3
        // gives centre, 0.7 gives right and -0.8 gives left. Only an actual lane change raises the
        // threshold to twice the dead zone.
        if (m_sideDelta >= -tooCloseByFactor && m_sideDelta <= tooCloseByFactor && m_ePlayerLane != EPlayerLane.eCenterLane)
        {
            //live long center
            m_ePlayerLane = EPlayerLane.eCenterLane;
            currentTiltThreshold = InputManager.Instance.RunTiltDeadZone*2.0f; //half the input region
        }
        else if (m_sideDelta >= laneWidth-tooCloseByFactor && m_sideDelta <= laneWidth+tooCloseByFactor && m_ePlayerLane != EPlayerLane.eRightLane)
        {
            m_ePlayerLane = EPlayerLane.eRightLane;
            currentTiltThreshold = InputManager.Instance.RunTiltDeadZone*2.0f; //half the input region
        }
        else if (m_sideDelta >= -laneWidth-tooCloseByFactor && m_sideDelta <= -laneWidth+tooCloseByFactor && m_ePlayerLane != EPlayerLane.eLeftLane)
            {
                m_ePlayerLane = EPlayerLane.eLeftLane;
                currentTiltThreshold = InputManager.Instance.RunTiltDeadZone*2.0f; //half the input region
            }

        // Reads the device acceleration directly rather than the vTilt argument.
        float currentFrameTilt = Input.acceleration.x;

        if (Math.Abs(currentFrameTilt) < currentTiltThreshold)
        {
            return;
        }

        // Once a tilt goes past the threshold, the threshold falls back to the plain dead zone.
        currentTiltThreshold = InputManager.Instance.RunTiltDeadZone;
        
        float maxTilt = InputManager.Instance.MaxRunTiltSensitivity;
        float minTilt = InputManager.Instance.MinRunTiltSensitivity;

        float playerSensitivity = SaveGameManager.Instance.PlayerSlot.TiltSensitivity;

        // Sensitivity scales linearly between the min and max settings by the player's saved
        // value: min 1, max 3 and a player value of 0.5 give 2.
        float sensitivity = ( (maxTilt - minTilt) * playerSensitivity ) + minTilt;

        float newTilt =  (currentFrameTilt * sensitivity);

        // Smoothing keeps 70% of the last frame's tilt and takes 30% of the new one: last 1.0 and
        // new 2.0 give 1.3, which is then applied per second through deltaTime.
        float releasePossibility = Mathf.Lerp(lastFrameTilt , newTilt , 0.3f);

        m_sideDelta += releasePossibility * Time.deltaTime;

        // Clamping keeps the tilt position between the two outer lanes, so -1.3 with laneWidth 1
        // becomes -1.
        m_sideDelta = Mathf.Clamp(m_sideDelta, -laneWidth, laneWidth);

        // The target offset follows the tilt position along the heading's right-hand direction.
        m_targetSideOffset = Quaternion.Euler(0, 90, 0) * playerForward;
        m_targetSideOffset.Normalize();
        m_targetSideOffset = m_sideDelta * m_targetSideOffset;

        lastFrameTilt = newTilt;

        // The blend factor is the fraction of a lane width travelled: 0.4 with laneWidth 1 blends
        // 40% of the way from centre to right.
        if (m_sideDelta <= laneWidth  && m_sideDelta >= 0)
        {
            m_sideVel = m_sideDelta / laneWidth;
            m_laneLerp = ESideLaneLerp.CenterToRight;
        }
        else if (m_sideDelta <= 0 && m_sideDelta >= -laneWidth)
        {
            m_sideVel = -m_sideDelta / laneWidth;
            m_laneLerp = ESideLaneLerp.CenterToLeft;
        }

        // At exactly the centre or either edge, the blend stops and LerpSideStep places the
        // character on the lane position itself.
        if (Mathf.Approximately(m_sideDelta, 0) || Mathf.Approximately(m_sideDelta, laneWidth) || Mathf.Approximately(m_sideDelta, -laneWidth))
        {
            m_laneLerp = ESideLaneLerp.None;
        }
    }


    private void ZipLineTilt(Vector3 vTilt)
    {
        // Uses the same threshold, sensitivity and smoothing as OnPlayerTiltRun but only drives
        // the animator's Direction, with m_sideDelta divided by 2.5, so a range of plus or minus 1
        // maps to plus or minus 0.4.
        float currentFrameTilt = Input.acceleration.x;

        if (Math.Abs(currentFrameTilt) < currentTiltThreshold)
        {
            return;
        }

        currentTiltThreshold = InputManager.Instance.RunTiltDeadZone;
        
        float maxTilt = InputManager.Instance.MaxRunTiltSensitivity;
        float minTilt = InputManager.Instance.MinRunTiltSensitivity;

        float playerSensitivity = SaveGameManager.Instance.PlayerSlot.TiltSensitivity;

        float sensitivity = ( (maxTilt - minTilt) * playerSensitivity ) + minTilt;

        float newTilt =  (currentFrameTilt * sensitivity);

        float releasePossibility = Mathf.Lerp(lastFrameTilt, newTilt, 0.3f);

        m_sideDelta += releasePossibility * Time.deltaTime;

        m_sideDelta = Mathf.Clamp(m_sideDelta, -laneWidth, laneWidth);

        lastFrameTilt = newTilt;

        m_playerStates.m_animator.SetFloat("Direction", m_sideDelta / 2.5f);

    }
    

    public void OnDrag(DragGesture gesture, Vector2 vNormalizedDistance, GameObject startDrag)
    {
        // Ignored while actions are disabled or the game is paused.
        if (!m_canDoActions || MonoSingleton<GameLogic>.Instance.Paused)
            return;

        Vector3 direction = Quaternion.Euler(0, 90, 0) * playerForward;  //need to rotate by 90 from forward and normalize it
        direction.Normalize();


        // In free fall, the drag distance moves the target offset directly: sideways along the
        // heading's right by x, and vertically by y.
        if (m_GameLogic.IsInState("FreeFall"))
        {
            direction *= vNormalizedDistance.x;
            direction.y = vNormalizedDistance.y;
            m_targetSideOffset += direction;
            ComputeFreeFallPosition();
            return;
        }

        if (m_GameLogic.IsInState("ZipLine"))
        {
            m_zipLineOffset.x += vNormalizedDistance.x;
            ComputeZipLinePosition();
            return;
        }
        // Outside free fall and the zip line, each gesture is ended after one classification, so
        // one swipe gives one command.
        gesture.State = GestureRecognitionState.Ended;
        // The drag angle, from -180 to 180 degrees, is split into sectors by DragDegreesThreshold.
        // With 45, right is above -45 up to 45, up is above 45 up to 135, left is above 135 or at
        // most -135, and down is above -135 up to -45.
        float thetaAngleRad = Mathf.Atan2(vNormalizedDistance.y, vNormalizedDistance.x);
        float thetaAngleDeg = Mathf.Rad2Deg * thetaAngleRad;
        float sensitivity = InputManager.Instance.DragDegreesThreshold;
        
        if (thetaAngleDeg > -sensitivity && thetaAngleDeg <= sensitivity)
        {
        	//Right Swipe - Sitting still|
            m_dragDirection = EDragDirection.Right;
        }
        else if (thetaAngleDeg > sensitivity && thetaAngleDeg <= 180 - sensitivity)
        {
            m_dragDirection = EDragDirection.Up;
        }
        else if (thetaAngleDeg > 180 - sensitivity && thetaAngleDeg <= 180 + sensitivity || thetaAngleDeg <= -180 + sensitivity && thetaAngleDeg > -180 - sensitivity)
        {
            m_dragDirection = EDragDirection.Left;
        }
        else if (thetaAngleDeg > 180 + sensitivity && thetaAngleDeg <= 360 - sensitivity || thetaAngleDeg <= -sensitivity && thetaAngleDeg > -180 + sensitivity)
        {
            m_dragDirection = EDragDirection.Down;
        }
        else
        {
            m_dragDirection = EDragDirection.None;
        }
        
        switch (m_dragDirection)
        {
            case EDragDirection.Up:
            // Vertical swipes act only in the running, side view, split path and action sequence
            // states, and replace any pending command.
            if (m_GameLogic.IsInState("SimpleRun") || m_GameLogic.IsInState("SideView") || m_GameLogic.IsInState("SplitPath") || m_GameLogic.IsInState("ActionSequence"))
            {
                m_ePlayerCommand = EPlayerCommand.eJump; //this will override the attack
            }
            break;

            case EDragDirection.Down:
            if (m_GameLogic.IsInState("SimpleRun") || m_GameLogic.IsInState("SideView") || m_GameLogic.IsInState("SplitPath") || m_GameLogic.IsInState("ActionSequence"))
            {
                m_ePlayerCommand = EPlayerCommand.eSlideDown;
            }
            break;
			
            case EDragDirection.Left:
            if (m_GameLogic.IsInState("SimpleRun"))
            {
                // In SimpleRun, a left swipe queues a turn inside a turn input zone. Otherwise it
                // queues a wall run when inside a left wall-run zone and already in the left lane,
                // and a lane change in every other case.
                if (m_bCanTurn)
                {
                	//we can turn, so we will queue a turn
                    m_ePlayerCommand = EPlayerCommand.eTurnLeft;
                }
                else 
                {
                	if (m_fWallRunType == 0f)
                	{
                		// We started wall running from the left
		                if (m_ePlayerLane == EPlayerLane.eLeftLane)
		                    m_ePlayerCommand = EPlayerCommand.eWallRunLeft;
		                else
		                    m_ePlayerCommand = EPlayerCommand.eMoveLeft;
                	} 
                	else
                	{
                		//we've just passed by the wallrunright, enough
                		m_ePlayerCommand = EPlayerCommand.eMoveLeft;
                	}
                }
            }
            else if (m_GameLogic.IsInState("SplitPath"))
            {
                // On a split path only turns are possible, and only inside a turn input zone.
                if (m_bCanTurn)
                {
                    m_ePlayerCommand = EPlayerCommand.eTurnLeft;
                }
            }
            else if (m_GameLogic.IsInState("ActionSequence"))
            {
                // In an action sequence, left and right swipes move backward and forward instead.
                m_ePlayerCommand = EPlayerCommand.eMoveBackward;
            }
            break;

            case EDragDirection.Right:
            if (m_GameLogic.IsInState("SimpleRun"))
            {
                if (m_bCanTurn)
                {
                    m_ePlayerCommand = EPlayerCommand.eTurnRight;
                }
                else 
                {
                	// Mirror of the left case, using the right wall-run zone and the right lane.
                	if (m_fWallRunType == 1f)
                	{
                		// We started wall running from the right
                    	if (m_ePlayerLane == EPlayerLane.eRightLane)
                        	m_ePlayerCommand = EPlayerCommand.eWallRunRight;
                    	else
                        	m_ePlayerCommand = EPlayerCommand.eMoveRight;
                    } else
                	{
                		//we've just passed by the wallrunleft, enough
                		m_ePlayerCommand = EPlayerCommand.eMoveRight;
                	}
                }
                    

            }
            else if (m_GameLogic.IsInState("SplitPath"))
            {
                if (m_bCanTurn)
                    m_ePlayerCommand = EPlayerCommand.eTurnRight;
            }
            else if (m_GameLogic.IsInState("ActionSequence"))
            {
                m_ePlayerCommand = EPlayerCommand.eMoveForward;
            }
            break;
        }
    }
    #endregion
   
    #region Audio Functions
    public void PlayFootStepAudio()
    {
		// Runs the footstep recipe; StopFootStepAudio runs the matching stop recipe.
		m_CookeryBook.ExecuteRecipe( Recipe.ERecipeName.ePlayerPlayFootStep ); // run/walk on hard ground
    }

    public void PlayDropZoneAudio()
    {
        m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.ePlayerPlayDropZone);
    }

    public void StopFootStepAudio()
	{
		m_CookeryBook.ExecuteRecipe( Recipe.ERecipeName.ePlayerStopFootStep );
    }

    public void PlaySlideAudio()
    {
        m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.ePlayerPlaySlide);
    }

    public void StopSlideAudio()
    {
        m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.ePlayerStopSlide);
    }

    public void PlayCuttLassAudio()
    {
        m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.ePlayerCutLass);
    }

    public void PlaySkipJackFireAudio()
    {
        m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eSkipJackFireAudio);
    }

    public void PlayDieAudio()
    {
		// Picks the male or female death recipe from the saved profile.
		if( SaveGameManager.Instance.PlayerSlot.Sex == ERangerSex.eMale )
		        m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.ePlayerDie);
		    else
			    m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.ePlayerFemaleDie);
			
    }
    
    public void PlayJumpAudio()
    {
        m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.ePlayerJump);
    }

    public void PlayStartWallRunAudio()
    {
        m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.ePlayerStartWallRunAudio);
    }

    public void PlayFreeFallJumpAudio()
    {
        m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eFreeFallEnter);
    }

    public void PlayLandAudio()
    {
        m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.ePlayerLand);
    }

    public void PlayTurnAudio()
    {
	   	// The turn sound is muted while the DropZone consumable is active.
	   	if (!MonoSingleton<PlayerConsumablesManager>.Instance.IsConsumableActivated( Consumable.EType.DropZone ) )
            m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.ePlayerTurn);
    }

    public void PlayFreeFallAudio()
    {
        m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.ePlayerPlayFreeFallAudio);
    }

    public void StopFreeFallAudio()
    {
        m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.ePlayerStopFreeFallAudio);
    }

    public void PlayZipLineAudio()
    {
        m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.ePlayerPlayZipLine);
    }

    public void StopZipLineAudio()
    {
        m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.ePlayerStopZipLine);
    }

    public void PlayHitAudio()
    {
        // Chooses the recipe from the hit type set by the caller and the profile's sex; NoAudio
        // plays nothing.
        switch (m_eHitAudioType)
        {
            case EHitAudioType.Ammo:
			if( SaveGameManager.Instance.PlayerSlot.Sex == ERangerSex.eMale )
			        m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.ePlayerHitByAmmoAudio);
			    else
				         m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.ePlayerFemaleHitByAmmoAudio);
            break;

            case EHitAudioType.EnemyCutlass:
			 if( SaveGameManager.Instance.PlayerSlot.Sex == ERangerSex.eMale )
			        m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.ePlayerHitByEnemyCutlassAudio);
			    else
				         m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.ePlayerFemaleHitByEnemyCutlassAudio);
            break;

            case EHitAudioType.Generic:
			if( SaveGameManager.Instance.PlayerSlot.Sex == ERangerSex.eMale )
			        m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.ePlayerRunningHitRock);
			    else
				        m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.ePlayerFemaleRunningHitRock);
            break;

            case EHitAudioType.FreeFallRock:
			if( SaveGameManager.Instance.PlayerSlot.Sex == ERangerSex.eMale )
			        m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.ePlayerFreeFallHitRock);
			    else
				         m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.ePlayerFemaleFreeFallHitRock); 
            break;
        }
        // Reset after every call, so each hit plays only the sound its caller selected.
        m_eHitAudioType = EHitAudioType.NoAudio;
    }

    public void StopAllLoopAudio()
    {
        // Stops the three looping sounds: footsteps, free fall and zip line.
        StopFootStepAudio();
        StopFreeFallAudio();
        StopZipLineAudio();
    }
    #endregion

    #region Enums
    /// <summary>
    /// Hit sound selector; callers set it just before AliveAfterHit, which plays it through
    /// PlayHitAudio.
    /// </summary>
    public enum EHitAudioType
    {
        NoAudio,
        Generic,
        Ammo,
        EnemyCutlass,
        FreeFallRock,
    }
    #endregion

    /// <summary>
    /// When a certain bonus item has been collected..
    /// </summary>
    /// <param name="bi">The bi.</param>
    private void OnBonusItemCollected(BonusItem bi)
    {

        // Coins and coin bags are announced to the coin effect manager first;
        // SendMessageOptions.RequireReceiver makes Unity log an error if nothing there handles
        // OnCollected.
        if (m_CoinFxManager && bi)
        {
			 if( bi.IsACoin() == true || bi.IsACoinBag() == true)
			 {
     		    m_CoinFxManager.BroadcastMessage("OnCollected", bi.gameObject, SendMessageOptions.RequireReceiver);
			 }
        }

        // this is not very nice should make a generic interface
        if (bi)
        {
            // Every item then receives OnCollected; a null item logs an error and returns before
            // any reward.
            bi.BroadcastMessage("OnCollected", SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            Debug.LogError("Collider has name 'coin_prefab' but it does not have a BonusItem script!");
            return;
        }
        PlayerProfile playerSlot = SaveGameManager.Instance.PlayerSlot;

        // Gems record a gem reward for the last level played and add the item's value to the jewel
        // total.
        if (bi.m_BonusType == BonusItem.BonusItemType.kBonusItemGem)
        {
            playerSlot.SetLevelsGemReward(playerSlot.LastLevelPlayed, 1);
            playerSlot.JewelsAmount += bi.m_Value;

            //increment task to collect number of gems
            TaskInfoSend info = new TaskInfoSend(TaskType.C_GEMS, 1.0f);
            MonoSingleton<TaskToDoManager>.Instance.BroadcastMessage("UpdateTaskInfo", info);
        }
        else if (bi.m_BonusType == BonusItem.BonusItemType.kBonusItemCoin)
        {
            // Coins are scaled by the calm balance multiplier and doubled with a CreditBooster: a
            // value of 5 and a multiplier of 3 give 15, or 30 with the booster.
            int nCoinAmount = bi.m_Value * MonoSingleton<CalmBalance>.Instance.Multiplier;

            if (playerSlot.GetPremiumAmount(Premium.EType.CreditBooster) >= 1)
            {
                nCoinAmount *= 2;
            }

            // The scaled amount goes to the run's picked coins and to the credit-collecting
            // challenge.
            MonoSingleton<PlayerProgressionManager>.Instance.PickedCoins += nCoinAmount;
            DailyChallengesManager.Instance.UpdateChallenge(EDailyChallengeType.CollectNumberOfCredits, nCoinAmount);
        }
        else if (bi.m_BonusType == BonusItem.BonusItemType.kBonusItemPsycheGel)
        {
            // Psyche gel raises the calm balance and refreshes the HUD with its new value.
            MonoSingleton<CalmBalance>.Instance.IncreaseForPsycheGel();
            MonoSingleton<HudManager>.Instance.UpdateCalmBalance(MonoSingleton<CalmBalance>.Instance.Value);

            //increment task to collect number of calm gels
            TaskInfoSend info = new TaskInfoSend(TaskType.P_PSYCHEGEL, 1.0f);
            MonoSingleton<TaskToDoManager>.Instance.BroadcastMessage("UpdateTaskInfo", info);
        }
        else if (bi.m_BonusType == BonusItem.BonusItemType.kBonusItemHealthGel)
        {
            // Health gel restores one point of health.
            MonoSingleton<PlayerHealth>.Instance.IncreaseHealth(1);

            //increment task to collect number of health gels
            TaskInfoSend info = new TaskInfoSend(TaskType.P_HEALTHGEL, 1.0f);
            MonoSingleton<TaskToDoManager>.Instance.BroadcastMessage("UpdateTaskInfo", info);
        }
        else if (bi.m_BonusType == BonusItem.BonusItemType.kBonusItemCreditmagnet)
        {
            // The consumable pickups are added only when a PlayerConsumablesManager exists, and
            // each reports one unit to its task.
            if (MonoSingleton<PlayerConsumablesManager>.Instance != null)
            {
                MonoSingleton<PlayerConsumablesManager>.Instance.AddMagetToList();
                
                //increment task to collect number of credit magnets
                TaskInfoSend info = new TaskInfoSend(TaskType.P_CREDITMAGNET, 1.0f);
                MonoSingleton<TaskToDoManager>.Instance.BroadcastMessage("UpdateTaskInfo", info);
            }
        }
        else if (bi.m_BonusType == BonusItem.BonusItemType.kBonusItemRangerShield)
        {
            if (MonoSingleton<PlayerConsumablesManager>.Instance != null)
            {
                MonoSingleton<PlayerConsumablesManager>.Instance.AddFenixShield();
                
                //increment task to collect number of ranger shields
                TaskInfoSend info = new TaskInfoSend(TaskType.P_RANGERSHIELD, 1.0f);
                MonoSingleton<TaskToDoManager>.Instance.BroadcastMessage("UpdateTaskInfo", info);
            }
        }
        else if (bi.m_BonusType == BonusItem.BonusItemType.kBonusItemRangerWings)
        {
            if (MonoSingleton<PlayerConsumablesManager>.Instance != null)
            {
                MonoSingleton<PlayerConsumablesManager>.Instance.AddFenixWings();
                
                //increment task to collect number of ranger wings
                TaskInfoSend info = new TaskInfoSend(TaskType.P_RANGERWINGS, 1.0f);
                MonoSingleton<TaskToDoManager>.Instance.BroadcastMessage("UpdateTaskInfo", info);
            }
        }
    }

    /// <summary>
    /// Activates the consumable magnet collider.
    /// </summary>
    /// <param name="bValue">if set to <c>true</c> [b value].</param>
    public void ActivateConsumableMagnetCollider(bool bValue)
    {
        // Enables or disables the first collider found, including on this object, that is tagged
        // ConsumableMagnetCollider, and stops there; any further tagged colliders keep their
        // state.
        BoxCollider[] colliders = GetComponentsInChildren<BoxCollider>();
        foreach (BoxCollider col in colliders)
        {
            if (col.tag == "ConsumableMagnetCollider")
            {
                col.collider.enabled = bValue;
                return;
            }
        }
    }

    /// <summary>
    /// Activates the drop zone mode.
    /// </summary>
    /// <param name="bValue">if set to <c>true</c> [b value].</param>
    public void ActivateDropZoneMode(bool bValue)
	{
        // Entering hides the character, makes it invulnerable and switches to drop zone speed. The
        // zone length is the consumable's length plus the extra for each owned upgrade level, so
        // level 2 adds both the level 1 and level 2 lengths, and any other level adds nothing.
        if (bValue)
        {
            m_isInvulnerable = true;
            SetVisible(false);
            //Enable drop zone mode and speed and adding upgrades if any
            MonoSingleton<PlayerSpeed>.Instance.SetSpeedType(PlayerSpeed.EActualSpeedType.DropZoneModeSpeed);
            m_fDropZoneLength = MonoSingleton<PlayerConsumablesManager>.Instance.DropZoneConsumableLength;
            int dropZoneUpgrade = MonoSingleton<PlayerUpgradesManager>.Instance.GetUpgradeAmount(Upgrade.EType.DropZoneUpgrade);
            switch (dropZoneUpgrade)
            {
                case 1:
                    m_fDropZoneLength += MonoSingleton<PlayerUpgradesManager>.Instance.DropZoneUpgrade1Length;
                    break;
                case 2:
                    m_fDropZoneLength += MonoSingleton<PlayerUpgradesManager>.Instance.DropZoneUpgrade1Length + MonoSingleton<PlayerUpgradesManager>.Instance.DropZoneUpgrade2Length;
                    break;
            }

        }
        else
        {
            // Leaving restores visibility and run speed, gives 3 seconds of invulnerability
            // without the ground effect, and sets the length to zero.
            SetVisible(true);
            StartCoroutine(SetInvulnerable(3f, false));
            MonoSingleton<PlayerSpeed>.Instance.SetSpeedType(PlayerSpeed.EActualSpeedType.RunSpeed);
            m_fDropZoneLength = 0;
        }
    }


    /// <summary>
    /// Activates the second chance.
    /// </summary>
    public void ActivateSecondChance()
    {
        Debug.Log("ActivateSecondChance 1");
        // Uses one saved Second Chance: a count of 1 becomes 0, which also removes the activated
        // consumable. The new count is then saved and flushed at once.
        int consumableAmount = SaveGameManager.Instance.PlayerSlot.GetConsumableAmount(Consumable.EType.SecondChance);
        consumableAmount--;
        if (consumableAmount <= 0)
        {
            MonoSingleton<PlayerConsumablesManager>.Instance.RemoveActivated(Consumable.EType.SecondChance);
        }
        
        SaveGameManager.Instance.PlayerSlot.SetConsumableAmount(Consumable.EType.SecondChance, consumableAmount);
        SaveGameManager.Instance.Save();
        SaveGameManager.Instance.Flush();

        // Then refills health to the profile maximum and grants 5 seconds of invulnerability with
        // the ground effect.
        MonoSingleton<PlayerHealth>.Instance.IncreaseHealth(SaveGameManager.Instance.PlayerSlot.MaxHealth);
        StartCoroutine(SetInvulnerable(5f));
    }
}

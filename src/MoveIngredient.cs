/*
 * Moves a target's position with iTween. Execute first turns the standard-target setting into
 * m_Target, then starts MoveTo, MoveFrom or MoveAdd. The tween is tagged with GetName, so Pause,
 * Resume and Stop find it by that name. When the tween ends, iTween calls OnCompleted on this
 * GameObject, which marks the step over so a containing IngredientSequence or IngredientParallel
 * can move on.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Move an object either from or to a specified destination
/// Or move the object by adding the destination amount.
/// EaseType and LoopType are all standard iTween settings.
/// Movement delay and duration can also be specified.
/// </summary>
public class MoveIngredient : Ingredient
{
	/// <summary>
	/// Picks the iTween call Execute makes. MoveAdd sends m_Offset under the amount key, and the
	/// other two send it as a position.
	/// </summary>
	public enum EMoveIngredientType
    {

        MoveTo			= 0,
        MoveFrom		= 1,
		MoveAdd			= 2,
    }

	/// <summary>
	/// With None, no case in Execute matches, so m_Target keeps the object assigned in the
	/// inspector.
	/// </summary>
	public enum EStandardTarget
	{
		None			= 0,	// no standard target specified
		Player			= 1,	// Player
		MainCamera		= 2,	// Main Camera (with tag MainCamera)
		CameraPivot		= 3,	// Camera Pivot attached to MainCamera
		CameraObject	= 4,	// Camera GameObject (with tag MainCamera)
	}

    [HideInInspector]
    [SerializeField]
    public EStandardTarget m_eStandardTarget;

    [SerializeField]
	[HideInInspector]
	public EMoveIngredientType		m_MoveType;

   	[SerializeField]
	[HideInInspector]
	public GameObject m_Target;

    /// <summary>
    /// Used as the destination for MoveTo and the start point for MoveFrom. MoveAdd uses it as the
    /// amount to add, in local or world space depending on m_IsLocal.
    /// </summary>
    [HideInInspector]
    [SerializeField]
	public Vector3					m_Offset = new Vector3(0f,0f,0f);

   	[HideInInspector]
	[SerializeField]
	public float					m_Duration;

	[SerializeField]
	[HideInInspector]
	public float					m_Delay;

    [SerializeField]
	[HideInInspector]
	public bool						m_IsLocal = true;

	[SerializeField]
	[HideInInspector]
	public iTween.EaseType			m_EaseType = iTween.EaseType.linear;

	[SerializeField]
	[HideInInspector]
	public iTween.LoopType			m_LoopType;


    public override void Execute()
    {
        base.Execute();

		// Convert EStandardTarget into m_Target 
		switch(m_eStandardTarget)
		{
		case EStandardTarget.Player:
			m_Target = Player.Instance.gameObject;
			break;
		case EStandardTarget.MainCamera:
			m_Target = CameraLogic.Instance.gameObject;
			break;
		case EStandardTarget.CameraPivot:
            // When several descendants are named CameraPivot, the last in GetComponentsInChildren
            // order wins. When none is, m_Target keeps its previous value.
            Transform[] ts = CameraLogic.Instance.gameObject.GetComponentsInChildren<Transform>();
            foreach (Transform t in ts) {
                if (t.name == "CameraPivot") {
					m_Target = t.gameObject;
                }
            }
			break;
		case EStandardTarget.CameraObject:
			m_Target = GameObject.FindWithTag("MainCamera") as GameObject;
			if (m_Target==null)
			{
                Debug.LogError("MoveIngredient: Camera not found!");
			}
			break;
		}


        //Hashtable (string -> object) associate types to values
        switch (m_MoveType)
        {

            case EMoveIngredientType.MoveTo:
                // The name is the one GetName gives after this Execute bumped the id, so later
                // Pause, Resume or Stop calls act on this run's tween only.
                iTween.MoveTo(m_Target, iTween.Hash("name", GetName(), "position", m_Offset, "islocal", m_IsLocal,
                    "easeType", m_EaseType, "loopType", m_LoopType, "time", m_Duration, "delay", m_Delay,
					"oncomplete", "OnCompleted", "oncompletetarget", this.gameObject));
                break;
            case EMoveIngredientType.MoveFrom:
				iTween.MoveFrom(m_Target, iTween.Hash("name", GetName(), "position", m_Offset, "islocal", m_IsLocal,
                    "easeType", m_EaseType, "loopType", m_LoopType, "time", m_Duration, "delay", m_Delay,
					"oncomplete", "OnCompleted", "oncompletetarget", this.gameObject));
                break;
            case EMoveIngredientType.MoveAdd:
				iTween.MoveAdd(m_Target, iTween.Hash("name", GetName(), "amount", m_Offset, "islocal", m_IsLocal,
                    "easeType", m_EaseType, "loopType", m_LoopType, "time", m_Duration, "delay", m_Delay,
					"oncomplete", "OnCompleted", "oncompletetarget", this.gameObject));
                break;
            default:
                // Reached only for a value outside the three defined members, for example one cast
                // from an integer.
                Debug.LogWarning("MoveAction : Type " + m_MoveType + " not implemented!");
                break;
        }
    }
    
    public override void Pause()
    {
        base.Pause();
        iTween.PauseByName(GetName());
    }
    
    public override void Resume()
    {
        base.Resume();
        iTween.ResumeByName(GetName());
    }
    
    /// <summary>
    /// base.Stop sets IsOver before the tween is removed, so the step counts as finished without
    /// waiting for OnCompleted.
    /// </summary>
    public override void Stop()
    {
        base.Stop();
        iTween.StopByName(GetName());
    }
    
    /// <summary>
    /// The method name must match the oncomplete string passed to iTween in Execute.
    /// </summary>
    public void OnCompleted()
    {
        IsOver = true;
    }
}

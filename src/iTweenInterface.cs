/*
 * Plays one inspector-configured tween on a target through iTween. Begin picks one of four iTween
 * calls from the chosen action, passing the shared target, vector, time, delay, loop and local
 * settings. A completion callback is added only when both a callback name and a target object are
 * given. A launched flag blocks further Begin calls until End stops every iTween on the target and
 * clears the flag.
 */
using UnityEngine;


public class iTweenInterface : MonoBehaviour
{
	public	enum	EiTweenAction
	{
		eMoveTo = 0,
		eRotateTo,
		eShakePosition,
		eShakeRotation
	}

	#region	Attributes
	public GameObject	m_target;
	public EiTweenAction	m_eAction;
	public iTween.EaseType	m_easeType;
	/// <summary>
	/// Read as a position, a rotation or a shake amount, depending on the action.
	/// </summary>
	public Vector3		m_Vector;
	public float		m_time;
	public float		m_delay;
	public iTween.LoopType	m_loopType;
	public bool			m_isLocal;
	/// <summary>
	/// Set by Begin and cleared only by End, so a tween that finishes on its own still counts as
	/// launched.
	/// </summary>
	private bool		m_bLaunched;
	#endregion

	#region	Getters / Setters
	public bool Launched
	{
		get {return m_bLaunched;}
	}
	#endregion

	#region	functions
	public void	Begin(string onCompleteCallBack = null, GameObject onCompleteTarget = null)
	{
		if (!m_bLaunched)
		{
			m_bLaunched = true;
			switch(m_eAction)
			{
			case EiTweenAction.eMoveTo:
				if (onCompleteCallBack != null && onCompleteTarget != null)
					iTween.MoveTo(m_target, iTween.Hash("position", m_Vector, "islocal", m_isLocal, "delay", m_delay, "easeType", m_easeType, "loopType", m_loopType, "time", m_time, "oncomplete", onCompleteCallBack, "oncompletetarget", onCompleteTarget));
				else
					iTween.MoveTo(m_target, iTween.Hash("position", m_Vector, "islocal", m_isLocal, "delay", m_delay, "easeType", m_easeType, "loopType", m_loopType, "time", m_time));
				break;
			case EiTweenAction.eRotateTo:
				if (onCompleteCallBack != null && onCompleteTarget != null)
					iTween.RotateTo(m_target, iTween.Hash("rotation", m_Vector, "islocal", m_isLocal, "delay", m_delay, "loopType", m_loopType, "easeType", m_easeType, "time", m_time, "oncomplete", onCompleteCallBack, "oncompletetarget", onCompleteTarget));
				else
					iTween.RotateTo(m_target, iTween.Hash("rotation", m_Vector, "islocal", m_isLocal, "delay", m_delay, "loopType", m_loopType, "easeType", m_easeType, "time", m_time));
				break;
			case EiTweenAction.eShakePosition:
				// Shake calls pass no ease type, unlike the move and rotate calls.
				if (onCompleteCallBack != null && onCompleteTarget != null)
					iTween.ShakePosition(m_target, iTween.Hash("amount", m_Vector, "islocal", m_isLocal, "delay", m_delay, "loopType", m_loopType, "time", m_time, "oncomplete", onCompleteCallBack, "oncompletetarget", onCompleteTarget));
				else
					iTween.ShakePosition(m_target, iTween.Hash("amount", m_Vector, "islocal", m_isLocal, "delay", m_delay, "loopType", m_loopType, "time", m_time));
				break;
			case EiTweenAction.eShakeRotation:
				if (onCompleteCallBack != null && onCompleteTarget != null)
					iTween.ShakeRotation(m_target, iTween.Hash("amount", m_Vector, "islocal", m_isLocal, "delay", m_delay, "loopType", m_loopType, "time", m_time, "oncomplete", onCompleteCallBack, "oncompletetarget", onCompleteTarget));
				else
					iTween.ShakeRotation(m_target, iTween.Hash("amount", m_Vector, "islocal", m_isLocal, "delay", m_delay, "loopType", m_loopType, "time", m_time));
				break;
			default:
				// The flag is already set here, so an unhandled action still blocks later Begin
				// calls until End.
				Debug.LogError("iTweenInterface - Action " + m_eAction + " not implemented!");
				break;
			};
		}
	}

	public void	End()
	{
		// Stops all iTweens on the target, not only the one this component started.
		iTween.Stop(m_target);
		m_bLaunched = false;
	}
	#endregion
}

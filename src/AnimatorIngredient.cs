/*
 * Sets one parameter on a Unity Animator as an ingredient step. Execute first resolves the
 * animator: if none is assigned, it takes the first Animator on the chosen singleton or its
 * children and caches it in m_AnimatorObject, so later runs reuse it. SetEventParameter then
 * writes the bool, float or int value chosen by m_eEventType under m_ParameterName. The ingredient
 * finishes within the same call, and it also finishes after a warning if no animator is found.
 */
using UnityEngine;

/**
 *  This ingredient starts animations
 **/
public class AnimatorIngredient : Ingredient
{

    /* Various types of animator actions*/
    public enum EAction
    {
        SetEventParameter
    }

    /* Various types of animator parameters*/
    public enum EEventType
    {
        /// <summary>
        /// Unity saves these enum values as integers, so changing 0, 1 or 2 changes what existing
        /// saved ingredients select.
        /// </summary>
        Float = 0,
        Int = 1,
        Bool = 2,
    }

    /* Various types of animator objects*/
    public enum EStateMachineAnimator
    {
        /// <summary>
        /// None means only an animator assigned directly in m_AnimatorObject is used.
        /// </summary>
        None,
        Player,
        GameLogic,
        Boss,
        CameraLogic
    }

    [HideInInspector]
    [SerializeField]
    public EAction m_eAction = EAction.SetEventParameter;

    [HideInInspector]
    [SerializeField]
    public EEventType m_eEventType = EEventType.Float;

    [SerializeField]
    [HideInInspector]
    public EStateMachineAnimator m_eStateMachineAnimator = EStateMachineAnimator.None;

    [HideInInspector]
    [SerializeField]
    public Animator m_AnimatorObject;

    [HideInInspector]
    [SerializeField]
    public string m_ParameterName;

    [SerializeField]
    [HideInInspector]
    public float m_fValue;

    [HideInInspector]
    [SerializeField]
    public int m_iValue = 0;

    [SerializeField]
    [HideInInspector]
    public bool m_bValue = true;


    // execute the action according to the action ID
    public override void Execute()
    {
        //Do general initialization
        base.Execute();

        /* Perform specific object initialization */
        if (m_AnimatorObject == null && m_eStateMachineAnimator != EStateMachineAnimator.None)
        {
            // This runs only while nothing is cached. Once an animator is found, the assignment
            // sticks and the singleton's animator is not looked up again.
            switch (m_eStateMachineAnimator)
            {
                case EStateMachineAnimator.GameLogic:
                    m_AnimatorObject = GameLogic.Instance.GetComponentInChildren<Animator>() as Animator;
                    break;
                case EStateMachineAnimator.Player:
                    m_AnimatorObject = Player.Instance.GetComponentInChildren<Animator>() as Animator;
                    break;
                case EStateMachineAnimator.Boss:
                    m_AnimatorObject = Boss.Instance.GetComponentInChildren<Animator>() as Animator;
                    break;
                case EStateMachineAnimator.CameraLogic:
                    m_AnimatorObject = CameraLogic.Instance.GetComponentInChildren<Animator>() as Animator;
                    break;
                default:
                    break;
            }
        }

        // Perform the action
        if (m_AnimatorObject != null)
        {
            switch (m_eAction)
            {
                case EAction.SetEventParameter:
                    SetEventParameter();
                    break;

                default:

                    Debug.LogWarning("AnimatorIngredient : Action " + m_eAction + " not implemented!");
                    break;
            }
        }
        else
        {
            Debug.LogWarning("AnimatorIngredient: Animator object is NULL!");
            // Marking the ingredient over here lets its recipe move on instead of waiting on a
            // step that cannot act.
            IsOver = true;
        }
         
    }


    /* Set parameters for a specific event */
    private void SetEventParameter()
    {
        // A null name skips the write, but the ingredient still completes below.
        if (m_ParameterName != null)
        {
            switch (m_eEventType)
            {
                case EEventType.Bool:
                    m_AnimatorObject.SetBool(m_ParameterName, m_bValue);
                    break;
                case EEventType.Float:
                    m_AnimatorObject.SetFloat(m_ParameterName, m_fValue);
                    break;
                case EEventType.Int:
                    m_AnimatorObject.SetInteger(m_ParameterName, m_iValue);
                    break;
            }
        }
        // Nothing waits on the animator itself, so the ingredient ends in the same frame it was
        // executed.
        IsOver = true;
    }
}

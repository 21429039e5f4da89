using UnityEngine;

/**
 *  This ingredient triggers camera action sequences
 **/
public class CameraIngredient : Ingredient
{

    /* Various types of camera actions*/
    public enum EAction
    {
        Fov,
        FadeIn,
        FadeOut,
        AnimationPlay,
        Clip
    }

    /* Various types of parent for the camera when the camera needs to be animation*/
    public enum EStandardParent
    {
        None,
        Player
    }


    [HideInInspector]
    [SerializeField]
    public EStandardParent m_eStandardParent = EStandardParent.None;
    /// <summary>
    /// Holds an EAction value as an int; every switch compares it through a cast.
    /// </summary>
    [HideInInspector]
    [SerializeField]
    public int m_iAction = 0;
    [SerializeField]
    [HideInInspector]
    public float m_NewFOV;
    [HideInInspector]
    [SerializeField]
    public float m_Duration;
    [SerializeField]
    [HideInInspector]
    public Animation m_AnimationObject;
    [HideInInspector]
    [SerializeField]
    public Transform m_ParentTransform;
    [SerializeField]
    [HideInInspector]
    public bool m_LoopAnimation;
    [SerializeField]
    [HideInInspector]
    public string m_AnimationName;
    [HideInInspector]
    [SerializeField]
    public float m_Speed = 1.0f;
    [HideInInspector]
    [SerializeField]
    public float m_NearClip = 0.3f;


    private Camera m_Camera;

    private void Awake()
    {
        // The camera is looked up once by the MainCamera tag, and every action then reuses it.
        if (m_Camera == null)
        {
            GameObject go = GameObject.FindWithTag("MainCamera");
            m_Camera = go.GetComponent<Camera>();

            if (m_Camera == null)
            {
                Debug.LogWarning("CameraAction - Camera object not found!");
            }
        }
    }

    void Update()
    {
        // This will get called only if the component is enabled			
        if (!IsOver && !IsPaused && m_iAction == (int)EAction.AnimationPlay)
        {
            if (m_AnimationObject != null)
            {
                // With WrapMode.Loop the clip keeps playing, so this check never ends a looping
                // step by itself.
                IsOver = !m_AnimationObject.isPlaying;
            }
        }
    }

    public override void Execute()
    {
        //Do general initialization
        base.Execute();

        switch (m_iAction)
        {
            case (int)EAction.Fov:
                // FOV and near-clip changes are instant, so those steps end in the same call.
                m_Camera.fov = m_NewFOV;
                IsOver = true;
                break;
            case (int)EAction.FadeIn:
                iTween.CameraFadeAdd();
                // The tween is named after this step so that Pause, Resume and Stop can reach it
                // by name. It fades to amount 1 for FadeIn and to 0 for FadeOut, linearly over
                // m_Duration seconds. It ends through OnCompleted.
                iTween.CameraFadeTo(iTween.Hash("name", GetName(), "amount", 1.0f, "easetype", iTween.EaseType.linear, "time", m_Duration,
                                                    "oncomplete", "OnCompleted", "oncompletetarget", this.gameObject));
                break;
            case (int)EAction.FadeOut:
                iTween.CameraFadeAdd();
                iTween.CameraFadeTo(iTween.Hash("name", GetName(), "amount", 0.0f, "easetype", iTween.EaseType.linear, "time", m_Duration,
                                                    "oncomplete", "OnCompleted", "oncompletetarget", this.gameObject));
                break;

            case (int)EAction.AnimationPlay:
                
                //First - Make sure that all current animations with the camera are gone!!
                CookeryBook book = CookeryLibrary.Instance.GetBook("Camera");
                // Force-stops every recipe in the "Camera" book before the camera is reparented,
                // so no other camera sequence keeps driving it. If that book is missing, this is
                // skipped.
                if (book)
                {
                    book.StopAll(true);
                }

                switch (m_eStandardParent)
                {
                    // Player overrides any assigned parent. None keeps m_ParentTransform as it was
                    // set in the inspector.
                    case EStandardParent.Player:
                        m_ParentTransform = Player.Instance.transform;
                    break;
                }
               
                if (m_AnimationObject != null && m_ParentTransform != null)
                {
                    // Parent of the camera in the camera game object hierarchy is the animated object
                    Transform cameraTransform = m_AnimationObject.transform.GetChild(0);
                    
                    if (cameraTransform != null)
                    {
                        // if the camera is attached to an animation object - the camera is deeper in the hierarchy
                        cameraTransform = cameraTransform.transform.GetChild(0);

                        // Attach the animation object
                        m_AnimationObject.gameObject.transform.parent = m_ParentTransform;
                        // Zeroing local position and rotation puts the rig at the parent's origin
                        // and facing.
                        m_AnimationObject.gameObject.transform.localPosition = Vector3.zero;

                        //Reset the animation object rotation
                        m_AnimationObject.gameObject.transform.localRotation = Quaternion.Euler(0, 0, 0);

                        // Start the animation sequence on the animation object
                        m_AnimationObject.Play(m_AnimationName);

                        // Attach the camera to the camera object
                        m_Camera.transform.parent = cameraTransform;
                        m_Camera.transform.localPosition = new Vector3(0, 0, 0);

                        //Reset the camera rotation
                        m_Camera.transform.localRotation = Quaternion.Euler(0, 180, 0);

                        // m_AnimationName must name a state on this Animation component. Wrap mode
                        // and speed are applied right after Play.
                        if (m_LoopAnimation)
                        {
                            m_AnimationObject.animation[m_AnimationName].wrapMode = WrapMode.Loop;
                        }

                        // Set the speed of the animation
                        m_AnimationObject.animation[m_AnimationName].speed = m_Speed;
                    }
                }

                break;

            case (int)EAction.Clip:
                m_Camera.nearClipPlane = m_NearClip;
                IsOver = true;
                break;
            default:
                Debug.LogWarning("CameraAction : Action " + m_iAction + " not implemented!");
                break;
        }

    }


    /* Pause the animation */
    public override void Pause()
    {
        base.Pause();

        switch (m_iAction)
        {
            case (int)EAction.Fov:
                break;
            case (int)EAction.FadeIn:
            case (int)EAction.FadeOut:
                iTween.PauseByName(this.GetName());
                break;

            case (int)EAction.AnimationPlay:
                if (m_AnimationObject != null)
                {
                    // Set the speed of the animation
                    m_AnimationObject.animation[m_AnimationName].speed = 0.0f;
                }
                break;

            default:
                break;
        }

    }


    /* Resume the animation */
    public override void Resume()
    {
        base.Resume();

        switch (m_iAction)
        {
            case (int)EAction.Fov:
                break;
            case (int)EAction.FadeIn:
            case (int)EAction.FadeOut:
                iTween.ResumeByName(this.GetName());
                break;

            case (int)EAction.AnimationPlay:
                if (m_AnimationObject != null)
                {
                    // Set the speed of the animation
                    m_AnimationObject.animation[m_AnimationName].speed = m_Speed;
                }
                break;

            default:
                break;
        }
    }

    // stop (kill)
    public override void Stop()
    {
        //Do general finalization
        base.Stop();

        switch (m_iAction)
        {
            case (int)EAction.Fov:
                break;
            case (int)EAction.FadeIn:
            case (int)EAction.FadeOut:
                iTween.StopByName(this.GetName());
                break;

            case (int)EAction.AnimationPlay:
                if (m_AnimationObject != null)
                {
                    // Set the speed of the animation
                    m_AnimationObject.animation[m_AnimationName].speed = 0.0f;
                }
                break;
            default:
                break;
        }
    }


    /* called when a specific animation is completed */
    public void OnCompleted()
    {
        // iTween calls this through the oncomplete key when the fade finishes, and it ends the
        // step.
        IsOver = true;
    }


}

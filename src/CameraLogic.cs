/*
 * Turns player actions into camera recipes. CameraLogic is a singleton: OnAwake finds the child
 * CameraMechanimBehaviour and fetches the "Camera" book from CookeryLibrary, and each action
 * method runs one recipe from that book. The three Exit flags are set by the exit handlers of the
 * side, action sequence and zip line views. The run view's enter handler reads one of them, clears
 * it, and uses it to pick the transition recipe.
 */
using UnityEngine;

//! Type of camera view
/*!
	Enumerator
*/
public enum ECameraType
{
    eRunView,			//!< Camera follows player comand movement and displaces towards the opposite side
    eZipLineView,		//!< Camera follows ZipLine from a third person view
    eSideView,			//!< Camera follows player keeping same position as player (an action sequence)
    eActionSequenceView,
    eFreeFallView
}


//! Camera logic class
/*!
 * Executes the camera recipes for the player's actions
*/
public class CameraLogic : MonoSingleton<CameraLogic>
{
	bool m_bExitFromSideView = false;
	bool m_bExitFromActionSequence = false;
	bool m_bExitFromZipLine = false;
	
	public bool ExitFromSideView
	{	
		get { return m_bExitFromSideView;}
		set { m_bExitFromSideView = value; }
	}
	
	public bool ExitFromActionSequence
	{	
		get { return m_bExitFromActionSequence;}
		set { m_bExitFromActionSequence = value; }
	}
	
	public bool ExitFromZipLine
	{	
		get { return m_bExitFromZipLine;}
		set { m_bExitFromZipLine = value; }
	}

    /// <summary>
    /// While true, the run view's LateUpdate snaps the camera to the player; it is set true on
    /// awake and again on every run view entry.
    /// </summary>
    public bool m_followPlayer
    {
        get;
        set;
    }


    #region Variables
    [HideInInspector]
    public CameraMechanimBehaviour m_CameraFSM = null;
    [HideInInspector]
    public CookeryBook m_CookeryBook = null;

    /// <summary>
    /// Scales how far the player's side offset pushes the camera, opposite to it, in the free-fall
    /// view.
    /// </summary>
    public float m_FreeFallSpeedFactor = 0.5f;
    #endregion

    protected override void OnAwake()
    {
        m_followPlayer = true;
        m_CameraFSM = GetComponentInChildren<CameraMechanimBehaviour>();
        // Every action method below except PlayerDie calls into this book, so it must be resolved
        // before any of them run.
        m_CookeryBook = CookeryLibrary.Instance.GetBook("Camera");
    }

    public void Jump()
    {
        m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eCameraJump);
    }

    public void Slide()
    {
        // Only the right lane selects the right-lane slide; any other lane value uses the
        // left-lane recipe.
        if (Player.Instance.m_ePlayerLane == EPlayerLane.eRightLane)
        {
            m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eCameraRightLaneSlide);
        }
        else
        {
            m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eCameraLeftLaneSlide);
        }
    }

    public void TurnLeft()
    {
        m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eCameraTurnLeft);
    }

    public void TurnRight()
    {
        m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eCameraTurnRight);
    }

    public void PlayerDie()
    {
    }

    public void EndLevel()
    {
        m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eCameraEndLevel);
    }

    public void LeftWallRun()
    {
        m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eCameraLeftWallRun);
    }

    public void RightWallRun()
    {
        m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eCameraRightWallRun);
    }
}

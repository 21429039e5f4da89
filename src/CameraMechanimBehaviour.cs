/*
 * Holds the per-state callbacks of the camera state machine, one group per view, named in a
 * State_OnEnter / OnLateUpdate / OnExit pattern dispatched through the MecanimBehaviour base.
 * Entering a view runs its recipe on CameraLogic's book. Late-update handlers keep CameraLogic's
 * transform on the player or on the player's spline point. The exit handlers of the side, action
 * sequence and zip line views raise a flag that RunView_OnEnter consumes to choose how the run
 * view is entered.
 */
using UnityEngine;

//! Camera's mechanim behavior class
/*!
 * Inherits from Mechanim Behavior
 * Implements all of the camera's state execution
*/
public class CameraMechanimBehaviour : MecanimBehaviour
{
    private CameraLogic m_camera;

    #region Player Run
    /// <summary>
    /// m_camera is cached here, and every handler dereferences it.
    /// </summary>
    protected override void OnStart()
    {
        m_camera = CameraLogic.Instance;
    }

    void RunView_OnEnter()
    {
        m_camera.m_followPlayer = true;
        // Checked in priority order side view, action sequence, zip line; only the first flag
        // found set is cleared, so any others stay set for later entries.
        if (m_camera.ExitFromSideView)
        {
            m_camera.m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eCameraExitSideView);
            m_camera.ExitFromSideView = false;
        }
        else if (m_camera.ExitFromActionSequence)
        {
            m_camera.m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eCameraExitActionSequence);
            
			m_camera.ExitFromActionSequence = false;
        }
		else if ( m_camera.ExitFromZipLine )
		{
        	// Zip line exit uses the same recipe as a plain entry; this branch exists to clear the
        	// flag.
        	m_camera.m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eCameraEnterRun);
			m_camera.ExitFromZipLine = false;
		}
        else     
        {
            m_camera.m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eCameraEnterRun);
        }
    }

    void RunView_OnLateUpdate()
    {
        if (m_camera.m_followPlayer)
        {
            // Only the position follows the player here; rotation is left to the recipes.
            m_camera.transform.position = Player.Instance.transform.position;
        }
    }

    #endregion

    #region ZipLine
    void ZipLineView_OnEnter()
    {
        m_camera.m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eCameraEnterZipLine);
    }

    void ZipLineView_OnLateUpdate()
    {
        m_camera.transform.position = Player.Instance.m_currentSplinePos;
        // Turns at most 4 degrees per frame, so the rate depends on frame rate; a 90° gap closes
        // in 23 frames.
        m_camera.transform.rotation = Quaternion.RotateTowards(m_camera.transform.rotation,
                                                               Player.Instance.transform.rotation, 4);
    }

	void ZipLineView_OnExit()
	{
		m_camera.ExitFromZipLine = true;
	}
    #endregion

    #region Side View
    void SideView_OnEnter()
    {
        m_camera.m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eCameraEnterSideView);
    }

    void SideView_OnLateUpdate()
    {
        m_camera.transform.position = Player.Instance.transform.position;     
    }

    void SideView_OnExit()
    {
        m_camera.ExitFromSideView = true;
    }
    #endregion

    #region Action Sequence View
    void ActionSequenceView_OnEnter()
    {
        m_camera.m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eCameraEnterActionSequence);
    }

    void ActionSequenceView_OnLateUpdate()
    {
        // Follows the spline point rather than the player's own transform, unlike the run and side
        // views.
        m_camera.transform.position = Player.Instance.m_currentSplinePos;
    }

    void ActionSequenceView_OnExit()
    {
        m_camera.ExitFromActionSequence = true;
    }
    #endregion

    #region FreeFall
    void FreeFallView_OnEnter()
    {
        m_camera.m_CookeryBook.ExecuteRecipe(Recipe.ERecipeName.eCameraEnterFreeFall);

        m_camera.transform.position = Player.Instance.transform.position;
    }

    void FreeFallView_OnLateUpdate()
    {
        m_camera.transform.position = Player.Instance.transform.position;

        // Side offset
        var pl = Player.Instance;
        Vector3 speed = pl.m_sideOffset;

        // The offset is used as a per-frame push in the opposite direction: x=2 with factor 0.5
        // gives -0.5 on x.
        speed = new Vector3(speed.x * CameraLogic.Instance.m_FreeFallSpeedFactor * -0.5f,                      
                            0,
                            speed.z * CameraLogic.Instance.m_FreeFallSpeedFactor * -0.5f);

        // Jitter adds 0 to 0.025 per axis. The position was reset to the player just above, so the
        // push and jitter don't build up across frames.
        CameraLogic.Instance.transform.localPosition += speed + new Vector3(Random.value, Random.value, Random.value) / 40;
    }

    void FreeFallView_OnExit()
    {
        // Zeroes the local position of the rendering camera's parent, returning that pivot to its
        // origin when free fall ends.
        var camera = m_camera.GetComponentInChildren<Camera>();
        camera.transform.parent.transform.localPosition = Vector3.zero;
    }
    #endregion
}

using UnityEngine;

/**
 *  This ingredients handles bullet timing
 **/
public class BulletTimeIngredient : Ingredient
{
    public float m_Duration;
    private float m_fTimeElapsed;
    public float m_TimeScale = 1f;

    // execute: reset the elapsed time and change the time scale
    public override void Execute()
    {
        //Do general initialization
        base.Execute();

        m_fTimeElapsed = 0f;

        // Change the time scale
        Time.timeScale = m_TimeScale;
    }

    // stop (kill)
    public override void Stop()
    {
        //Do general finalization
        base.Stop();

        // Restores normal speed so that a killed slow-motion step cannot leave the game slowed.
        Time.timeScale = 1f;
    }


    /* Update the time */
    private void Update()
    {
        // This will get called only if the component is enabled			
        if (!IsOver && !IsPaused)
        {
            // Time.deltaTime is scaled by timeScale, so the duration is measured in slowed time.
            // For example, 2 seconds at scale 0.5 lasts 4 real seconds.
            m_fTimeElapsed += Time.deltaTime;
            if (m_fTimeElapsed >= m_Duration)
            {
                // Restaure the time
                Time.timeScale = 1f;
                IsOver = true;
            }
        }
    }
}

using UnityEngine;

/**
 *  This ingredients handles delay in sequential recipes.
 **/
public class DelayIngredient : Ingredient
{
    public float m_Amount;
    private float m_fElapsedTime;

    // execute: reset the elapsed time
    public override void Execute()
    {
        //Do general initialization
        base.Execute();

        m_fElapsedTime = 0.0f;
    }

    /**
     * Update Function from Unity engine.
     **/
    void Update()
    {

        // This will get called only if the component is enabled			
        if (!IsOver && !IsPaused)
        {
            // Time.deltaTime is scaled, so bullet time lengthens the delay. An amount of 0 or less
            // ends the step on its first unpaused Update.
            m_fElapsedTime += Time.deltaTime;
            if (m_fElapsedTime >= m_Amount)
            {
                IsOver = true;
            }
        }
    }

}

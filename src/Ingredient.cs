/*
 * Holds the running state shared by every recipe step: Execute takes a fresh id from a static
 * counter and clears the over and paused flags, while Stop, Pause and Resume only set those flags
 * for subclasses to extend.
 */
using UnityEngine;

public class Ingredient : MonoBehaviour
{
    static private int s_Id = 0;
    int m_iId = 0;
    /// <summary>
    /// Starts true so an idle step reads as finished, which is the state Recipe.Execute requires
    /// before starting it.
    /// </summary>
    bool m_bIsOver = true;
    bool m_bIsPaused = false;

    public bool IsOver
    {
        get { return m_bIsOver; }
        set { m_bIsOver = value; }

    }

    public bool IsPaused
    {
        get { return m_bIsPaused; }
        set { m_bIsPaused = value; }

    }
    
    public virtual void Execute()
    {
        s_Id++;
        m_iId = s_Id;
        m_bIsOver = false;
        m_bIsPaused = false;
    }
    
    public virtual void Stop()
    {
        m_bIsOver = true;
    }
    
    public virtual void Pause()
    {
        m_bIsPaused = true;
    }
    
    public virtual void Resume()
    {
        m_bIsPaused = false;
    }
    
    public string GetName()
    {
        // The id changes on every Execute, so each run of a step gets a different name, for
        // example Ingredient3 then Ingredient7.
        return "Ingredient" + m_iId;
    }
}

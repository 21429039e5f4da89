/*
 * Runs child steps one after another in the order NaturalStringComparer gives their GameObject
 * names. Awake fills a SortedList keyed by name, and Execute creates an enumerator over it and
 * starts the first child. Update starts the next child each time the current one reports over, and
 * it marks the sequence over after the last. Pause, Resume and Stop reach only the current child.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class IngredientSequence : Ingredient
{

    private SortedList<string, Ingredient> m_IngredientSequence;
    
    /// <summary>
    /// Created in Execute, so Pause, Resume, Stop and Update depend on Execute having run first.
    /// </summary>
    private IEnumerator<KeyValuePair<string, Ingredient>> m_CurrentElement;

    void Awake()
    {
        if (m_IngredientSequence == null)
        {
            m_IngredientSequence = new SortedList<string, Ingredient>(new NaturalStringComparer());
        }
        
        Ingredient ig = null;
        foreach (Transform child in transform)
        {
            ig = child.gameObject.GetComponent<Ingredient>();
            if (ig != null)
            {
                // SortedList keys must be unique, so two children with the same name make Add
                // throw.
                m_IngredientSequence.Add(ig.name, ig);
            }
        }
    }
    
    public override void Execute()
    {
        base.Execute();
        // initialisation list iterator
        m_CurrentElement = m_IngredientSequence.GetEnumerator();
        // With no children, the enumerator is never advanced and the sequence is over at once.
        if (m_IngredientSequence.Count > 0)
        {
            m_CurrentElement.MoveNext();
            m_CurrentElement.Current.Value.Execute();
        }
        else
        {
            IsOver = true;
        }
    }
    
    public override void Pause()
    {
        base.Pause();
        Ingredient currentIngredient = m_CurrentElement.Current.Value;
        if (currentIngredient)
        {
            currentIngredient.Pause();
        }
    }
    
    public override void Resume()
    {
        base.Resume();
        Ingredient currentIngredient = m_CurrentElement.Current.Value;
        if (currentIngredient)
        {
            currentIngredient.Resume();
        }
    }
    
    public override void Stop()
    {
        base.Stop();
        // The current child is stopped directly, and the enumerator stays where it is until the
        // next Execute replaces it.
        Ingredient currentIngredient = m_CurrentElement.Current.Value;
        if (currentIngredient)
        {
            currentIngredient.Stop();
        }
    }
    
    void Update()
    {
        if (!IsOver && !IsPaused)
        {
            Ingredient currentIngredient = m_CurrentElement.Current.Value;
            if (currentIngredient.IsOver)
            {
                // MoveNext returning false means the last child has finished, which ends the whole
                // sequence.
                if (m_CurrentElement.MoveNext())
                {
                    m_CurrentElement.Current.Value.Execute();
                }
                else
                {
                    IsOver = true;
                }
            }
        }
    }
}

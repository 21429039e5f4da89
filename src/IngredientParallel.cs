/*
 * Runs every child step at once. Awake collects the Ingredient on each direct child, and Execute,
 * Pause and Resume forward to all of them. Stop forwards only to children not yet over. Update
 * marks this node over once no child is still running.
 */
using UnityEngine;
using System.Collections.Generic;


public class IngredientParallel : Ingredient
{
    List<Ingredient> m_Ingredients;

    void Awake()
    {
        if (m_Ingredients == null)
        {
            m_Ingredients = new List<Ingredient>();
        }

        Ingredient ig = null;
        // Only direct children are scanned, and GetComponent adds at most one Ingredient per
        // child.
        foreach (Transform child in transform)
        {
            ig = child.gameObject.GetComponent<Ingredient>();
            if (ig != null)
            {
                m_Ingredients.Add(ig);
            }
        }
    }

    public override void Execute()
    {
        base.Execute();
        
        foreach (Ingredient ingredient in m_Ingredients)
        {
            ingredient.Execute();
        }
    }
    
    public override void Pause()
    {
        Debug.Log("IngredientParallel Started!");
        base.Pause();
        foreach (Ingredient ingredient in m_Ingredients)
        {
            ingredient.Pause();
        }
    }
    
    public override void Resume()
    {
        base.Resume();
        foreach (Ingredient ingredient in m_Ingredients)
        {
            ingredient.Resume();
        }
    }
    
    public override void Stop()
    {
        base.Stop();
        foreach (Ingredient ingredient in m_Ingredients)
        {
            if (!ingredient.IsOver)
            {
                ingredient.Stop();
            }
        }
    }
    
    void Update()
    {
        if (!IsOver && !IsPaused)
        {
            // b stays true only while every child checked so far is over, so a single running
            // child keeps the node going. With no children the node ends on the first Update after
            // Execute.
            bool b = true;
            foreach (Ingredient ingredient in m_Ingredients)
            {
                if (b)
                {
                    if (!ingredient.IsOver)
                    {
                        b = false;
                    }
                }
            }
            
            if (b)
            {
                IsOver = true;
            }
        }
    }
}

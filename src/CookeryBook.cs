using System.Collections.Generic;
using UnityEngine;

/**
 * This script encapsulates the notion of a book in which ingredients are described,
 * and are waiting to be cooked, and recipes are executing.
 * A chef can be concurrent, some of them, such as Cuisiniers, work in parallel, where 
 * others, such as saucier, need to complete to prior to working.
 * This script allows us to maintain the list of recipes which have been added into the cookery. 
 * Concurrent recipes will run as a whole, while seqential recipes will execute in sequential order.
 * Concurrent recipes start when the Execute() function is called, whereas Sequence recipes start on
 * the Update cycle after a list above in the list of recipes has completed.
 */
public class CookeryBook : MonoBehaviour
{
    /// <summary>
    /// A recipe's own m_Book field picks the list it joins; the book object itself has no type.
    /// </summary>
    public enum EBookType
    {
        eConcurrentBook,
        eSequenceBook
    }

    // The Book title
    public string m_Title;

    // Concurrent book are recipe that are applied together at the same time
    private List<Recipe> m_ConcurrentRecipes;

    // Sequence book are recipe that are applied in a specified order
    private List<Recipe> m_SequenceRecipes;


    /* Called on initialization */
    private void Awake()
    {
        // The lists exist only after Awake, so a book must have woken before any recipe is added.
        if (m_ConcurrentRecipes == null)
        {
            m_ConcurrentRecipes = new List<Recipe>();
        }
        else
        {
            Debug.LogError("Mmm, You just found a bug: Instance is null but m_ConcurrentRecipes list is not...call a programmer");
        }


        if (m_SequenceRecipes == null)
        {
            m_SequenceRecipes = new List<Recipe>();
        }
        else
        {
            Debug.LogError("Mmm, You just found a bug: Instance is null but m_SequenceRecipes list is not...call a programmer");
        }
    }

    void Start()
    {
        // On SD devices these titled books destroy their child objects, which hold their recipes,
        // and then unload the freed assets. Their recipes can no longer be found by type
        // afterwards.
        if(DeviceInfo.IsSD())
        {
            if(m_Title == "Music" || m_Title == "TallyAudio" || m_Title == "BossBattleFX")
            {
                foreach(Transform child in transform)
                {
                    DestroyObject(child.gameObject);
                }

                Resources.UnloadUnusedAssets();
            }
        }
    }


    /**
     * Execute a recipe, depending on its type and book type.
     */
    public void ExecuteRecipe(Recipe recipe)
    {
        if (recipe)
        {
            // A concurrent recipe starts immediately. A sequence recipe is only queued, and Update
            // starts it when it reaches the head.
            switch (recipe.m_Book)
            {
                case EBookType.eConcurrentBook:
                    recipe.Execute();
                    m_ConcurrentRecipes.Add(recipe);
                    break;
                case EBookType.eSequenceBook:

                    // We need to Stop the sequence its stoppable
                    if (m_SequenceRecipes.Count > 0 && m_SequenceRecipes[0].IsOver() == false && m_SequenceRecipes[0].IsStoppable)
                    {
                        m_SequenceRecipes[0].Stop();
                        m_SequenceRecipes.RemoveAt(0);
                    }

                    m_SequenceRecipes.Add(recipe);
                    break;
            }
        }
    }

    /**
 * Execute a recipe, depending on its type and book type.
 */
    public void ExecuteRecipe(Recipe.ERecipeName eRecipe)
    {
        Recipe recipe = null;

        // Finds the first child recipe of this type. If any recipe of the same type is already in
        // either list, the request is refused, so one type never runs twice at once. If no child
        // matches, nothing happens.
        foreach (Transform recipeTransform in transform)
        {
            // Get the recipe
            recipe = recipeTransform.gameObject.GetComponent<Recipe>();

            if (recipe != null && recipe.m_Type == eRecipe)
            {
           
                foreach (Recipe concurentRecipe in m_ConcurrentRecipes)
                {
                    if (concurentRecipe.m_Type == eRecipe)
                    {
                        Debug.LogWarning("GameRulesManager: The rule " + eRecipe + "is alredy executing in the Concurrent Book!");
                        return;
                    }
                }

                foreach (Recipe sequenceRecipe in m_SequenceRecipes)
                {
                    if (sequenceRecipe.m_Type == eRecipe)
                    {
                        Debug.LogWarning("GameRulesManager: The rule " + eRecipe + "is alredy executing in the Sequence Book!");
                        return;
                    }
                }

                switch (recipe.m_Book)
                {
                    case EBookType.eConcurrentBook:
                        recipe.Execute();
                        m_ConcurrentRecipes.Add(recipe);
                        break;
                    case EBookType.eSequenceBook:

                        // We need to Stop the sequence its stoppable
                        if (m_SequenceRecipes.Count > 0 && m_SequenceRecipes[0].IsOver() == false && m_SequenceRecipes[0].IsStoppable)
                        {
                            m_SequenceRecipes[0].Stop();
                            m_SequenceRecipes.RemoveAt(0);
                        }

                        m_SequenceRecipes.Add(recipe);
                        break;
                }

                return;
            }
        }
    }

    /**
     * Pause a recipe, depending on its type and book type.
     */
    public void PauseRecipe(Recipe.ERecipeName eRecipe)
    {
        Recipe recipe = null;

        foreach (Transform recipeTransform in transform)
        {
            // Get the recipe
            recipe = recipeTransform.gameObject.GetComponent<Recipe>();

            // Do something with it if found
            if (recipe != null && recipe.m_Type == eRecipe)
            {
                // The recipe's m_Book decides which list is searched.
                if (recipe.m_Book == EBookType.eConcurrentBook)
                {
                    foreach (Recipe concurentRecipe in m_ConcurrentRecipes)
                    {
                        if (concurentRecipe.m_Type == eRecipe)
                        {
                            concurentRecipe.Pause();
                            return;
                        }
                    }
                }

                if (recipe.m_Book == EBookType.eSequenceBook)
                {
                    foreach (Recipe sequenceRecipe in m_SequenceRecipes)
                    {
                        if (sequenceRecipe.m_Type == eRecipe)
                        {
                            sequenceRecipe.Pause();
                            return;

                        }
                    }
                }

            }
        }
    }

    /**
     * Pause each recipe
     */
    public void PauseAll()
    {
        foreach (Recipe recipe in m_ConcurrentRecipes)
        {
            recipe.Pause();
        }

        if (m_SequenceRecipes.Count > 0)
        {
            // In the sequence only the head is running, so only the head is paused.
            m_SequenceRecipes[0].Pause();
        }
    }

    /**
     * Resume a recipe, depending on its type and book type.
     */
    public void ResumeRecipe(Recipe.ERecipeName eRecipe)
    {
        Recipe recipe = null;

        foreach (Transform recipeTransform in transform)
        {
            // Get the recipe
            recipe = recipeTransform.gameObject.GetComponent<Recipe>();

            // Do something with it if found
            if (recipe != null && recipe.m_Type == eRecipe)
            {
                if (recipe.m_Book == EBookType.eConcurrentBook)
                {
                    foreach (Recipe concurentRecipe in m_ConcurrentRecipes)
                    {
                        if (concurentRecipe.m_Type == eRecipe)
                        {
                            concurentRecipe.Resume();
                            return;
                        }
                    }
                }

                if (recipe.m_Book == EBookType.eSequenceBook)
                {
                    // Only the sequence head can be resumed here. Entries queued behind it are
                    // left untouched.
                    if (m_SequenceRecipes.Count > 0 && m_SequenceRecipes[0].m_Type == eRecipe)
                    {
                        recipe.Resume();
                        return;
                    }
                }

            }
        }
    }

    /**
     * Resume each recipe
     */
    public void ResumeAll()
    {
        foreach (var recipe in m_ConcurrentRecipes)
        {
            recipe.Resume();
        }

        if (m_SequenceRecipes.Count > 0)
        {
            m_SequenceRecipes[0].Resume();
        }
    }

    /**
     * Stop a recipe, depending on its type and book type.
     */
    public void StopRecipe(Recipe.ERecipeName eRecipe, bool bForce = false)
    {
        Recipe recipe = null;

        foreach (Transform recipeTransform in transform)
        {
            // Get the recipe
            recipe = recipeTransform.gameObject.GetComponent<Recipe>();

            // Do something with it if found
            if (recipe != null && recipe.m_Type == eRecipe)
            {
                if (recipe.m_Book == EBookType.eConcurrentBook)
                {
                    foreach (Recipe concurentRecipe in m_ConcurrentRecipes)
                    {
                        if (concurentRecipe.m_Type == eRecipe)
                        {
                            concurentRecipe.Stop(bForce);
                            return;
                        }
                    }
                }

                if (recipe.m_Book == EBookType.eSequenceBook)
                {
                    if (m_SequenceRecipes.Count > 0 && m_SequenceRecipes[0].m_Type == eRecipe)
                    {
                        recipe.Stop(bForce);
                        return;
                    }
                }

            }
        }
    }


    /**
     * Stop each recipe
     */
    public void StopAll(bool bForce = false)
    {
        foreach (Recipe recipe in m_ConcurrentRecipes)
        {
            recipe.Stop(bForce);
        }

        if (m_SequenceRecipes.Count > 0)
        {
            // Clearing the queue means waiting recipes never start. Concurrent recipes stay listed
            // until Update sees them report over.
            m_SequenceRecipes[0].Stop(bForce);
            m_SequenceRecipes.Clear();
        }

    }

    /**
     * Is the specified recipe done?
     */
    public bool IsRecipeOver(Recipe.ERecipeName eRecipe)
    {
        foreach (Recipe recipe in m_ConcurrentRecipes)
        {
            if (recipe.m_Type == eRecipe)
            {
                return recipe.IsOver();
            }
        }

        // A type found in neither place, including one still queued behind the head, counts as
        // over, so callers waiting on it do not wait.
        if (m_SequenceRecipes.Count > 0 && m_SequenceRecipes[0].m_Type == eRecipe)
        {
            return m_SequenceRecipes[0].IsOver();
        }

        // No need to wait for this rule!
        return true;
    }

    /**
    * Is the specified recipe done?
    */
    public bool IsRecipeOver(Recipe recipe)
    {
        // Matches by reference, not by type.
        if (recipe.m_Book == EBookType.eConcurrentBook)
        {
            foreach (Recipe r in m_ConcurrentRecipes)
            {
                if (r == recipe)
                {
                    return r.IsOver();
                }
            }

            // Just a note: we're here because the recipe could have been destryed
            // but if that's the cook book implmenetation than we'll return true!

            return true;
        }
        else if (recipe.m_Book == EBookType.eSequenceBook)
        {
            if (m_SequenceRecipes.Count > 0 && m_SequenceRecipes[0] == recipe)
            {
                return m_SequenceRecipes[0].IsOver();
            }

            // Just a note: we're here because the recipe could have been destryed
            // but if that's the cook book implmenetation than we'll return true!
            return true;
        }

        return true;
    }


    /**
     * Update Function from Unity engine.
     */
    void Update()
    {
        // Removing inside foreach would break the enumerator, so at most one finished recipe is
        // removed per frame. That frame also skips the sequence. Example: three finished recipes
        // take three frames to clear.
        if (m_ConcurrentRecipes.Count > 0)
        {
            foreach (Recipe recipe in m_ConcurrentRecipes)
            {
                if (recipe.IsOver())
                {
                    recipe.Started = false;
                    m_ConcurrentRecipes.Remove(recipe);
                    return;
                }
            }
        }

        if (m_SequenceRecipes.Count > 0)
        {
            // Started separates a head still waiting to run from one already running. It is reset
            // on removal so the recipe can run again later.
            if (m_SequenceRecipes[0].Started)
            {
                if (m_SequenceRecipes[0].IsOver())
                {
                    m_SequenceRecipes[0].Started = false;
                    m_SequenceRecipes.RemoveAt(0);
                }
            }
            else
            {
                // A sequence recipe therefore starts one Update after the one before it is
                // removed.
                m_SequenceRecipes[0].Execute();
            }
        }
    }
}

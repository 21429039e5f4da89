using UnityEngine;

/**
 * This ingredients allows the manipulation of recipes
 * in different cookery books.
 **/
public class ForeignRecipeIngredient : Ingredient
{
    public string m_ForeignCookeryBookName;
    public Recipe.ERecipeName m_Recipe;

    private CookeryBook m_ForeignCookeryBook;

    // execute: run the recipe in the foreign cookery book
    public override void Execute()
    {
        //Do general initialization
        base.Execute();

        m_ForeignCookeryBook = CookeryLibrary.Instance.GetBook(m_ForeignCookeryBookName);

        if (m_ForeignCookeryBook != null)
        {
            // If a recipe of that type is already running there, the request is refused, and this
            // step waits on the running one instead.
            m_ForeignCookeryBook.ExecuteRecipe(m_Recipe);
        }
        else
        {
            // With no book of that name, the step ends at once.
            IsOver = true;
        }
    }


    /**
     * Update Function from Unity engine.
     **/
    void Update()
    {
        if (!IsOver)
        {
            if (m_ForeignCookeryBook != null)
            {
                // Polled each frame. It ends when the foreign book reports the type over, which is
                // also the case when the type is not running there at all.
                IsOver = m_ForeignCookeryBook.IsRecipeOver(m_Recipe);
            }
        }
    }

    /// pause the recipe
    public override void Pause()
    {
        // pause the current execution.
        base.Pause();

        if (m_ForeignCookeryBook != null)
        {
            m_ForeignCookeryBook.PauseRecipe(m_Recipe);
        }
    }

    /// resume the recipe
    public override void Resume()
    {
        // resume the current execution.
        base.Resume();

        if (m_ForeignCookeryBook != null)
        {
            m_ForeignCookeryBook.ResumeRecipe(m_Recipe);
        }
    }

    // stop the recipe (kill)
    public override void Stop()
    {
        //Do general finalization
        base.Stop();

        if (m_ForeignCookeryBook != null)
        {
            // The stop is not forced, because StopRecipe defaults bForce to false.
            m_ForeignCookeryBook.StopRecipe(m_Recipe);
        }
    }
}

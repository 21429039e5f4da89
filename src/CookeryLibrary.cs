using System;
using System.Collections.Generic;
using UnityEngine;

/**
 * Cookery library provides a singleton instance for to which all the cookery books
 * are registered.
 * Any objects that have a recipe can go through here (by way of the singleton var)
 * to find the chef into which he can inject the recipe (AddRecipe)
 **/

public class CookeryLibrary
{
    // The library hash map allows us to access the recipes by (string) mNAmes
    Dictionary<string, CookeryBook> m_Library = new Dictionary<string, CookeryBook>();

    // The Singleton instance
    private static CookeryLibrary sInstance = null;
    /// <summary>
    /// Created on first access, and the scene is scanned only then. Books that appear later need
    /// AddBook, or Clear followed by a fresh access.
    /// </summary>
    public static CookeryLibrary Instance
    {
        get
        {

            // Creation on demand
            if (sInstance == null)
            {
                sInstance = new CookeryLibrary();
                sInstance.Initialize();
            }
            return sInstance;
        }
    }

    /**
     * Initialize the library by parsing every cookeries in the scene
     **/
    public void Initialize()
    {
        m_Library.Clear();

        // Get a list of all cookery books present in the scene
        CookeryBook[] allCookeries = UnityEngine.Object.FindObjectsOfType(typeof(CookeryBook)) as CookeryBook[];

        foreach (CookeryBook cookerie in allCookeries)
        {
            // The title is the key. With duplicate titles only the first book found is registered,
            // and the others are ignored with a warning.
            if (m_Library.ContainsKey(cookerie.m_Title) == false)
            {
                m_Library.Add(cookerie.m_Title, cookerie);
            }
            else
            {
                Debug.LogWarning("Initialize: Book " + cookerie + " is already present in the Cookery Library");
            }
        }
    }


    /**
     * Return the book from the instance of the Singleton.
     **/
    public CookeryBook GetBook(string title)
    {
        // An unknown title returns null, so callers must check the result.
        if (m_Library.ContainsKey(title))
        {
            return m_Library[title];
        }
        return null;
    }


    /**
     * Add a book to a library.
     **/
    public void AddBook(string title)
    {
        if (m_Library.ContainsKey(title) == false)
        {
            // Get a list of all cookery books present in the scene
            CookeryBook[] allCookeries = UnityEngine.Object.FindObjectsOfType(typeof(CookeryBook)) as CookeryBook[];

            // FindObjectsOfType returns only active objects, so an inactive book is not added.
            foreach (CookeryBook cookerie in allCookeries)
            {
                if (cookerie.m_Title == title)
                {
                    m_Library.Add(cookerie.m_Title, cookerie);
                    return;
                }
            }
        }
        else
        {
            Debug.LogWarning("AddBook: Book " + title + " is already present in the Cookery Library");
        }
    }


    /**
     * Pause each books and their recipes
     **/
    public void PauseAll()
    {
        foreach (KeyValuePair<string, CookeryBook> book in m_Library)
        {
            book.Value.PauseAll();
        }
    }


    /**
     * Resume each books and their recipes
     **/
    public void ResumeAll()
    {
        foreach (KeyValuePair<string, CookeryBook> book in m_Library)
        {
            book.Value.ResumeAll();
        }
    }


    /**
     * Stop each books and their recipes
     **/
    public void StopAll(bool bForce = false)
    {
        foreach (KeyValuePair<string, CookeryBook> book in m_Library)
        {
            book.Value.StopAll(bForce);
        }
    }

    /**
     * Clear.
     **/
    public void Clear()
    {
        m_Library.Clear();
        // Dropping the singleton makes the next Instance access rebuild the library from the
        // current scene.
        sInstance = null;
    }
}

/*
 * Generic base that gives one scene object a static Instance. The object is cached by its own
 * Awake or, if Instance is read first, found with FindObjectOfType. OnAwake runs at the moment of
 * caching, and the cache is cleared on application quit.
 */
using UnityEngine;

/// <summary>
/// ONLY WORKS with  a a single instance in the current scene !!!
/// </summary>
public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T> 
{
    private static T m_Instance;

    static MonoSingleton() { }

    protected MonoSingleton() { }

    public static T Instance
    {
        get
        {
            if (m_Instance == null)
            {
                // When Instance is read before Awake, OnAwake runs here, and Awake then sees the
                // cache filled and skips it, so OnAwake runs once per cached object.
                m_Instance = FindObjectOfType(typeof(T)) as T;
                if (m_Instance == null)
                {
                    Debug.LogWarning("cant find a gameobject of this instance!");
                }
                else
                {
                    m_Instance.OnAwake();
                }
            }

            return m_Instance;
        }
    }

    void Awake()
	{
        // Any later instance neither replaces the cached one nor runs OnAwake.
        if ( m_Instance == null)
        {
            m_Instance = this as T;
            m_Instance.OnAwake();
        }
	}

    protected virtual void OnAwake(){}

    void OnApplicationQuit()
	{
		m_Instance = null;
	}
}

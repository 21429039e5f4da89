/*
 * ReceivedMemoryWarning only sets a flag, and the next Update unloads unused assets once and
 * clears it, so several warnings in one frame cause a single unload.
 */
using UnityEngine;

public class MemoryManager : MonoBehaviour 
{
    private bool m_bForceUnload;

	void Awake () {
        m_bForceUnload = false;
	}
	
	void Update () {
        if (m_bForceUnload)
        {
            Resources.UnloadUnusedAssets();
            m_bForceUnload = false;
        }
	}

    public void ReceivedMemoryWarning( string message )
    {
        Debug.Log("MemoryManager - Received Memory worning! Message:" + message);
        m_bForceUnload = true;
    }
}

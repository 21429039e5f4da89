/*
 * Passes the inspector-set public key to GooglePlayDownloader, then initializes it on Awake.
 */
using UnityEngine;

public class GoogleDownloaderInit : MonoBehaviour 
{
    public string m_publicKey = string.Empty;
	
	void Awake()
    {
		GooglePlayDownloader.PublicKey = m_publicKey;
		
		GooglePlayDownloader.Initialize();
    }
}

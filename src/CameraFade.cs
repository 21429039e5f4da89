/*
 * Turns on a full-screen black GUITexture at Start and hides it after m_delay seconds through a
 * coroutine; any application pause callback, pausing or resuming, hides it at once.
 */
using UnityEngine;
using System.Collections;


public class CameraFade : MonoSingleton<CameraFade> {

	public GUITexture blackscreen;

	float m_initTime;

	public float m_delay = 0.5f;

        
		
	// Use this for initialization
	void Start () 
	{
		blackscreen.enabled = true;
		StartCoroutine(disableBlackscreen());


	}


	public IEnumerator disableBlackscreen() 
	{

		yield return new WaitForSeconds(m_delay);
		blackscreen.enabled = false;

	}

	void OnApplicationPause(bool pauseStatus) {
 		blackscreen.enabled = false;
	
	} 

}

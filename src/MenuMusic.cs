using UnityEngine;


/// <summary>
/// Menu track that lives on across scene loads until faded out.
/// </summary>
public class MenuMusic : MonoBehaviour
{

	private AudioSource m_MenuAudioMusic;
	private bool m_bFading = false;
	private float m_fFadeTimer;
	private float m_fInitVolume = 1.0f;
	
	private static MenuMusic m_Instance = null;
	
	public static MenuMusic Instance
	{
		get
		{
			// When no instance is in the scene, one is made from the prefab. A scene-placed copy
			// that has not been set up yet is initialized when found.
			if( m_Instance == null )
			{
				m_Instance = Object.FindObjectOfType( typeof( MenuMusic )) as MenuMusic; 
				
				//make sure music was started from entry point
				if (m_Instance == null)
				{
					Debug.LogWarning("Can't find Menu Music, creating one!");
					Object prefab = Utility.LoadResource("Prefabs/MenuMusic.prefab", LoadAssetBundles.abResources);
					GameObject go = (GameObject)GameObject.Instantiate(prefab);
					m_Instance = go.GetComponent<MenuMusic>();
					m_Instance.Initialize();				
				}
				else if (m_Instance.m_MenuAudioMusic == null)
				{
					m_Instance.Initialize();
				}
			}
			return m_Instance;
		}

	}
	
	private void Initialize()
	{	
		m_MenuAudioMusic = GetComponent<AudioSource>();
		m_fInitVolume = m_MenuAudioMusic.volume;
		Object.DontDestroyOnLoad(this.gameObject); //Force the track to continue
		m_bFading = false;
	}
	
	
	 void Update()
     {
		if( m_bFading ) {
			// Every 0.1 s of real time the volume drops by 10%; from 1.0 to below 0.1 takes 22
			// steps, about 2.2 s.
			if( m_MenuAudioMusic.volume > 0.1f  ){
				//Fade down
		   		if( Time.realtimeSinceStartup - m_fFadeTimer > 0.1f ){
					m_fFadeTimer = Time.realtimeSinceStartup;
					m_MenuAudioMusic.volume *= 0.9f;
				}
			}	
			else
			{
				// The track destroys itself after the fade, so the next Instance read makes a
				// fresh one.
				m_bFading = false;
				m_MenuAudioMusic.Stop();
				Object.Destroy(this.gameObject);
				// Low-end devices free the released audio memory at once.
				if (DeviceInfo.IsSD())
				{
					Resources.UnloadUnusedAssets();
					Debug.Log("Resources.UnloadUnusedAssets");
				}
				
			}
		}	
   }
   
   public void PlayMusic(){

		// Does nothing when already playing, so calling it on every menu entry does not restart
		// the track.
		if( !m_MenuAudioMusic.isPlaying ){
			
			
			m_bFading = false;
			// Saved music volume scales the prefab's base volume, e.g. 0.8 base × 0.5 setting =
			// 0.4.
			m_MenuAudioMusic.volume = m_fInitVolume * SaveGameManager.Instance.PlayerSlot.MusicVolume;
 			m_MenuAudioMusic.Play();
		}
	}
	
	public void UpdateVolume()
	{
		m_MenuAudioMusic.volume = m_fInitVolume * SaveGameManager.Instance.PlayerSlot.MusicVolume;
	}
	
	
	public void StartFadeAndDestroy(){

		m_bFading = true;
		m_fFadeTimer = Time.realtimeSinceStartup;
	}
}

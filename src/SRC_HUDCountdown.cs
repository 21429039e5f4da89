/*
 * Runs the resume countdown: CountdownAnim shows the digits and input blocker, stamps the real
 * time and plays the animation; Update, once three real seconds pass, hides them, restores time
 * scale and clears the pause.
 */
using UnityEngine;

public class SRC_HUDCountdown : MonoSingleton<SRC_HUDCountdown>
{
    public GameObject countdown;
    public Animation anim;
    private float m_Timer;
    public GameObject count1;
    public GameObject count2;
    public GameObject count3;
    public GameObject blockCollider;
	
	void Awake()
	{
        blockCollider.SetActive(false);
	    count1.SetActive(false);
        count2.SetActive(false);
        count3.SetActive(false);
	}
	
	public void CountdownAnim()
	{
        blockCollider.SetActive(true);
        count1.SetActive(true);
        count2.SetActive(true);
        count3.SetActive(true);
	    // Real time keeps counting while time scale is 0; a start at 100.0 s ends after 103.0 s.
	    m_Timer = Time.realtimeSinceStartup;
	    ActiveAnimation.Play(anim, "HUD_Countdown", AnimationOrTween.Direction.Forward);
	}

    void Update()
    {
        if (Time.realtimeSinceStartup > m_Timer + 3)
        {
            countdown.SetActive(false);
            blockCollider.SetActive(false);
            Time.timeScale = 1.0f;
            // Volume is restored only while the paused flag is still set, so once per pause.
            if(GameLogic.Instance != null && GameLogic.Instance.Paused)
            {
                AudioListener.volume = GameLogic.Instance.GlobalVolume;
            }
            GameLogic.Instance.Paused = false;
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }
    }
}

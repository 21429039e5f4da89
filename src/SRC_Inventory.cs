/*
 * Toggles the in-game inventory pause screen. Opening is allowed only while the player has health
 * and can act; it sets the paused flag, freezes time scale to 0, fills the inventory HUD, stops
 * looping player audio and swaps HUD elements. Closing does not unfreeze directly: it starts the
 * HUD countdown, which restores time scale and clears the paused flag three real seconds later.
 */
using UnityEngine;

public class SRC_Inventory : MonoBehaviour
{
    public GameObject inventory;
    public GameObject pauseButton;
    public GameObject distanceBox; 
	public GameObject coinsBox;
    public Animation animInventory;
	public Animation animStore;
    private bool opened;

    void Awake()
    {
        opened = false;
    }

    void OnClick()
    {
        Debug.Log("In SCR_INVENTORY");

        // Close branch: the game stays frozen until the countdown started here expires.
        if (opened)
        {
            Debug.Log("In SCR_INVENTORY  -- Resume");
            NGUITools.SetActive(HudManager.Instance.countdown, true);
            SRC_HUDCountdown.Instance.CountdownAnim();
            inventory.SetActive(false);
            opened = false;
            pauseButton.SetActive(true);
            distanceBox.SetActive(true);
		    animStore.gameObject.SetActive(false);
       		ActiveAnimation.Play(animInventory, "HUD_But_Inventory", AnimationOrTween.Direction.Reverse);
		    ActiveAnimation.Play(animStore, "HUD_But_Store", AnimationOrTween.Direction.Reverse);
        }
        else
        {
            Debug.Log("In SCR_INVENTORY  -- Pause");
            // A dead player, or one who cannot act, gets no pause; the click then changes nothing
            // except the radar alert below.
            if (PlayerHealth.Instance.Health > 0 && Player.Instance.CanDoActions)
            {
                GameLogic.Instance.Paused = true;
                inventory.SetActive(true);

                LoadInventory();

                Time.timeScale = 0;
                opened = true;
                pauseButton.SetActive(false);
                distanceBox.SetActive(false);
			    animStore.gameObject.SetActive(true);
        		ActiveAnimation.Play(animInventory, "HUD_But_Inventory", AnimationOrTween.Direction.Forward);
			    ActiveAnimation.Play(animStore, "HUD_But_Store", AnimationOrTween.Direction.Forward);
            }
        }

        // Runs on every click, open or close, and hides the radar alert text whenever the radar is
        // active.
        if( RadarActivator.Instance != null && RadarActivator.Instance.isRadarActive )
        {
            RadarActivator.Instance._AlertTextObj.SetActive(false);
        }
    }


    /// <summary>
    /// Stops footstep, free-fall and zip-line audio according to the player's current state, since
    /// a time scale of 0 does not stop audio sources that are already playing.
    /// </summary>
    void LoadInventory()
    {
        // Update player consumable manager to update HUD
        PlayerConsumablesManager.Instance.PopulateInventoryHUD();

        Player player = GameObject.FindWithTag("Player").GetComponent<Player>();
        if (player)
        {
            if (player.m_playerStates.IsInState("Run"))
            {
                player.StopFootStepAudio();
            }
            if (player.m_playerStates.IsInState("FreeFall") || player.m_playerStates.IsInState("FreeFall_Damage") ||
                player.m_playerStates.IsInState("FreeFall_Dead"))
            {
                player.StopFreeFallAudio();
            }

            if (player.m_playerStates.IsInState("ZipLine_IN"))
            {
                player.StopZipLineAudio();
            }
        }
    }

    /// <summary>
    /// Closes the screen the same way the click's close branch does, for callers outside this
    /// button; it does nothing if the screen is not open.
    /// </summary>
    public void PlayInventoryBtnAnim()
    {
        if (opened)
        {
            Debug.Log("In SCR_INVENTORY  -- Resume");
            NGUITools.SetActive(HudManager.Instance.countdown, true);
            SRC_HUDCountdown.Instance.CountdownAnim();
            inventory.SetActive(false);
            opened = false;
            pauseButton.SetActive(true);
            distanceBox.SetActive(true);
            animStore.gameObject.SetActive(false);
       		ActiveAnimation.Play(animInventory, "HUD_But_Inventory", AnimationOrTween.Direction.Reverse);
		    ActiveAnimation.Play(animStore, "HUD_But_Store", AnimationOrTween.Direction.Reverse);
        }
    }
}

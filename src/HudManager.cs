/*
 * Drives the in-run HUD. Every physics step, FixedUpdate refreshes the distance readout, the
 * picked-coin count and the calm needle's rotation from the progression, game-logic and
 * calm-balance singletons. ShowRunDistance shows an endless-mode counter with a level multiplier,
 * or a countdown of metres left in story levels. InitCalmBalance must find the tagged needle
 * before UpdateCalmBalance has any effect. The inventory-button effect raises a flag that a timed
 * coroutine clears, and EnableAllButtons records whether the pause and inventory buttons are
 * enabled so other code can read it.
 */
using UnityEngine;
using System.Collections;

public class HudManager : MonoSingleton<HudManager>
{
	public GameObject guiHud;
	public GameObject guiPause;
    public GameObject guiBossBattle;
	public GameObject guiSecondChance;
	public GameObject guiInGameShop;
	public GameObject guiTutorials;
	
	public GameObject countdown;
	
	public UILabel distanceLabel;
	public UILabel distanceMultiplierLabel;
	public UILabel coinLabel;
	public UILabel secondChanceAmountLabel;
	
	public UILocalize secondChanceDescription;
	public GameObject secondChanceBuyButtonTitle;
	public GameObject secondChanceUseButtonTitle;
	public UILabel secondChanceGemsCostLabel;
	
	public UISlider secondChanceSlider;
	
	public Animation calmMultiplier;
	public GameObject calmMultiplierTitle;
		
	public GameObject pauseButton;
	public GameObject calmBalance;
	public GameObject inventoryButton;
	public GameObject m_FXInventory;
	
	/// <summary>
	/// Raised by StartInventoryButtonFX and cleared when StopInventoryButtonFX finishes; other code
	/// reads it through MustActivateShopButtonFX.
	/// </summary>
	private bool m_bMustActivateShopButtonFX = false;
	
	public GameObject[] healthContainers;
	public GameObject[] healthGlowContainers;
	
	public UIHealthBar PlayerHealthBar;
	
	public GameObject skinMale;
	public GameObject skinFemale;
	
	public UILabel nickNameLabel;
	public UILocalize rankLabel;
	
	/// <summary>
	/// Seconds the inventory-button effect stays on before the coroutine hides it.
	/// </summary>
	public float m_fInventoryButtonFXTime = 15f;
	
	/// <summary>
	/// Set by InitCalmBalance; while it is null, UpdateCalmBalance does nothing.
	/// </summary>
	private GameObject m_CalmIndex;

	public GameObject guiRangerShield;
	public GameObject guiRangerWings;
	public GameObject guiCreditMagnet;
	public GameObject m_PopUpServerDown;
	
	public UIGrid grid;
	
	/// <summary>
	/// Last value passed to EnableAllButtons; it starts as true.
	/// </summary>
	private bool m_bButtonsEnabled = true;
	public bool MustActivateShopButtonFX
	{
		get
		{
			return m_bMustActivateShopButtonFX;
		}
	}
	
	public bool ButtonsEnabled
	{
		get
		{
			return m_bButtonsEnabled;
		}
	}

	//-------------------------------------------
	void FixedUpdate ()
	{
		// Without both labels the whole refresh is skipped, including the calm needle, and a log
		// line is written every step.
		if(!distanceLabel || !coinLabel)
		{
			Debug.Log("Please add the labels to the HUD manager!");
			return;
		}
	    ShowRunDistance();
		
		coinLabel.text = PlayerProgressionManager.Instance.PickedCoins.ToString(); 
		
		UpdateCalmBalance(CalmBalance.Instance.Value);
	}
	
	//-------------------------
	void ReorderHealth()
	{
		// Lays out one heart container per point of max health at x = -33, stacked about 95 units
		// apart along y, then moves each glow onto its container. For example, a max health of 3
		// gives y = -408.9, -504.1 and -599.1. Any value outside 2 to 5 changes nothing, and both
		// arrays need at least MaxHealth entries.
		int iMaxHealth = SaveGameManager.Instance.PlayerSlot.MaxHealth;
		switch(iMaxHealth)
		{
			case 2:
				healthContainers[0].transform.localPosition = new Vector3(-33f,-460.582f,0f);
				healthContainers[1].transform.localPosition = new Vector3(-33f,-555.7266f,0f);
				healthGlowContainers[0].SetActive(true);
				healthGlowContainers[1].SetActive(true);
				healthGlowContainers[0].transform.localPosition = healthContainers[0].transform.localPosition;
				healthGlowContainers[1].transform.localPosition = healthContainers[1].transform.localPosition;
			break;
			
			case 3:
				healthContainers[0].transform.localPosition = new Vector3(-33f,-408.9258f,0f);
				healthContainers[1].transform.localPosition = new Vector3(-33f,-504.0703f,0f);
				healthContainers[2].transform.localPosition = new Vector3(-33f,-599.0938f,0f);
				healthGlowContainers[0].SetActive(true);
				healthGlowContainers[1].SetActive(true);
				healthGlowContainers[2].SetActive(true);
				healthGlowContainers[0].transform.localPosition = healthContainers[0].transform.localPosition;
				healthGlowContainers[1].transform.localPosition = healthContainers[1].transform.localPosition;
				healthGlowContainers[2].transform.localPosition = healthContainers[2].transform.localPosition;
			break;
			
			case 4:
				healthContainers[0].transform.localPosition = new Vector3(-33f,-355.0859f,0f);
				healthContainers[1].transform.localPosition = new Vector3(-33f,-450.2422f,0f);
				healthContainers[2].transform.localPosition = new Vector3(-33f,-545.2734f,0f);
				healthContainers[3].transform.localPosition = new Vector3(-33f,-641.0234f,0f);
				healthGlowContainers[0].SetActive(true);
				healthGlowContainers[1].SetActive(true);
				healthGlowContainers[2].SetActive(true);
				healthGlowContainers[3].SetActive(true);
				healthGlowContainers[0].transform.localPosition = healthContainers[0].transform.localPosition;
				healthGlowContainers[1].transform.localPosition = healthContainers[1].transform.localPosition;
				healthGlowContainers[2].transform.localPosition = healthContainers[2].transform.localPosition;
				healthGlowContainers[3].transform.localPosition = healthContainers[3].transform.localPosition;
			break;
			
			case 5:
				healthContainers[0].transform.localPosition = new Vector3(-33f,-314.4492f,0f);
				healthContainers[1].transform.localPosition = new Vector3(-33f,-409.5938f,0f);
				healthContainers[2].transform.localPosition = new Vector3(-33f,-504.6445f,0f);
				healthContainers[3].transform.localPosition = new Vector3(-33f,-600.3906f,0f);
				healthContainers[4].transform.localPosition = new Vector3(-33f,-695.3867f,0f);
				healthGlowContainers[0].SetActive(true);
				healthGlowContainers[1].SetActive(true);
				healthGlowContainers[2].SetActive(true);
				healthGlowContainers[3].SetActive(true);
				healthGlowContainers[4].SetActive(true);
				healthGlowContainers[0].transform.localPosition = healthContainers[0].transform.localPosition;
				healthGlowContainers[1].transform.localPosition = healthContainers[1].transform.localPosition;
				healthGlowContainers[2].transform.localPosition = healthContainers[2].transform.localPosition;
				healthGlowContainers[3].transform.localPosition = healthContainers[3].transform.localPosition;
				healthGlowContainers[4].transform.localPosition = healthContainers[4].transform.localPosition;
			break;
			
			default:
			break;
				
		}
	}
	
	//-------------------------
	void ShowRunDistance()
	{
		if(GameLogic.Instance.gameMode == EGameMode.Endless)
		{
			// The multiplier is one more than the level count: currLevelCnt 0 shows "X1" and 2
			// shows "X3".
			distanceMultiplierLabel.text = "X" + (TaskToDoManager.Instance.currLevelCnt + 1).ToString();
			// Format "0" rounds to whole metres, so 152.6 shows "153m".
			distanceLabel.text = "" + PlayerProgressionManager.Instance.Distance.ToString("0") + "m";
		}
		else
		{
			distanceMultiplierLabel.text = "";
			ELevels eLevel = SaveGameManager.Instance.PlayerSlot.LastLevelPlayed;
			// A level absent from the switch keeps 0, so the readout shows 0m throughout.
			float fNeededDistance = 0f;
			switch(eLevel)
			{
				case ELevels.eChapter1Level1: fNeededDistance = 4040f; break;
				case ELevels.eChapter1Level2: fNeededDistance = 2640f; break;
				case ELevels.eChapter1Level3: fNeededDistance = 4280f; break;
				case ELevels.eChapter1Level4: fNeededDistance = 4660f; break;
				
				case ELevels.eChapter2Level1: fNeededDistance = 2040f; break;
				case ELevels.eChapter2Level2: fNeededDistance = 2600f; break;
				case ELevels.eChapter2Level3: fNeededDistance = 2695f; break;
				case ELevels.eChapter2Level4: fNeededDistance = 3040f; break;
				
				case ELevels.eChapter3Level1: fNeededDistance = 4040f; break;
				case ELevels.eChapter3Level2: fNeededDistance = 2640f; break;
				case ELevels.eChapter3Level3: fNeededDistance = 4280f; break;
				case ELevels.eChapter3Level4: fNeededDistance = 4660f; break;
				
				case ELevels.eChapter4Level1: fNeededDistance = 2950f; break;
				case ELevels.eChapter4Level2: fNeededDistance = 2870f; break;
				case ELevels.eChapter4Level3: fNeededDistance = 3240f; break;
				case ELevels.eChapter4Level4: fNeededDistance = 3350f; break;
				
				case ELevels.eChapter5Level1: fNeededDistance = 2180f; break;
				case ELevels.eChapter5Level2: fNeededDistance = 3510f; break;
				case ELevels.eChapter5Level3: fNeededDistance = 5285f; break;
				case ELevels.eChapter5Level4: fNeededDistance = 4490f; break;
				
                case ELevels.eNoLevel: fNeededDistance = 1538f; break;
				
			}
			// Shows metres left rather than metres run. For example, eChapter1Level2 needs 2640,
			// so after 1000.4 m the label reads "1640m". Past the target, the clamp holds it at
			// "0m".
			fNeededDistance -= PlayerProgressionManager.Instance.Distance;
			if(fNeededDistance < 0)
				fNeededDistance = 0;
			
			distanceLabel.text = fNeededDistance.ToString("0") + "m";
		}
	}
	
	public void InitCalmBalance()
	{
		// An object tagged HUD_CalmIndex must exist, because the rotation below dereferences the
		// result.
		m_CalmIndex = GameObject.FindGameObjectWithTag("HUD_CalmIndex");
		
		Vector3 vLocalRotation = Vector3.zero;
		vLocalRotation.z = CalmBalance.Instance.GetStartValue();
	 
		// The start value is used as a z angle in degrees and set as world rotation, while
		// UpdateCalmBalance later writes local rotation.
		m_CalmIndex.transform.rotation = Quaternion.Euler(vLocalRotation.x,vLocalRotation.y,vLocalRotation.z);
	}
	
	//---------------------------------------------
	public void UpdateCalmBalance(float fCalm)
	{
		if(m_CalmIndex != null)
			m_CalmIndex.transform.localRotation = Quaternion.Euler(0, 0, fCalm);
	}
	
	//---------------------------------------------
	public void StartInventoryButtonFX()
	{
		// The flag is raised even when m_FXInventory is unassigned, and only the coroutine started
		// below clears it.
		m_bMustActivateShopButtonFX = true;
		
		if( m_FXInventory != null )
		{
			m_FXInventory.SetActive(true);
			// Each call starts its own timer, so an effect restarted before the first timer
			// expires is switched off when that earlier timer ends.
			StartCoroutine(StopInventoryButtonFX());
		}
	}
	
	//---------------------------------------------
	IEnumerator StopInventoryButtonFX()
	{
		yield return new WaitForSeconds(m_fInventoryButtonFXTime);
		m_FXInventory.SetActive(false);
		m_bMustActivateShopButtonFX = false;
	}
	
	//------------------------------------------
	public void EnableAllButtons( bool bValue )
	{
		m_bButtonsEnabled = bValue;
		
		// The pause button is toggled only when guiPause is assigned.
		if( guiPause )
		{
			NGUITools.SetActive(pauseButton, bValue );
		}
		
		if( inventoryButton )
		{
			NGUITools.SetActive(inventoryButton, bValue );
		}
	}
	
	//------------------------------------------
	public bool IsPauseButtonActivated()
	{
		if( pauseButton )
		{
			// activeInHierarchy is false when any parent is inactive, so a hidden HUD reports the
			// button as off.
			return pauseButton.activeInHierarchy;
		}
		
		return false;
	}
}

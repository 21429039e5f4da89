/*
 * Drives a five-button chapter wheel on the level select screen and fills the mission panel for
 * whichever button lands in the selected slot. Swipes, chapter clicks and start-up progress each
 * set how many 45-degree steps to turn. Rotate tweens all five buttons with iTween, and each
 * tween's completion calls ChangeButtons. ChangeButtons sets the button's look by its angle,
 * clears imTurning and, for the button at 315 degrees, loads localized texts and unlocks missions
 * from save progress or cheats. Update starts any queued steps one at a time and relabels some
 * buttons every frame, while the chosen chapter is shared through
 * SRC_LevelSectionLoadLevel.selectedChapter.
 */
using System;
using System.Linq;
using UnityEngine;

public class SRC_LevelSelRotate : MonoSingleton<SRC_LevelSelRotate>, com.sellaria.IInputListener
{
	/// <summary>
	/// Down lowers each button's z angle by 45 degrees per step, and Up raises it.
	/// </summary>
	public enum ERotDirection
	{
		DirectionDown = 1,
		DirectionUp = 2

	}

	/// <summary>
	/// The wheel buttons. Rotate indexes 0 to 4, so at least five are needed, and buttons[0] is
	/// handled directly while progress is still in chapter 1.
	/// </summary>
	public GameObject[] buttons;
	
	/// <summary>
	/// Seconds per 45-degree step, passed to each tween. A multi-step turn takes this times the
	/// step count, plus the frames between steps.
	/// </summary>
	public float turnTime;
	
	public UILocalize levelTitle;
	public UILocalize levelBrief;
	public UILocalize mission1;
	public UILocalize mission2;
	public UILocalize mission3;
	public UILocalize mission4;
	
	/// <summary>
	/// Selected-state copies of the mission labels. SetLevelButtons gives them the same key as the
	/// normal ones.
	/// </summary>
	public UILocalize mission1_sel;
	public UILocalize mission2_sel;
	public UILocalize mission3_sel;
	public UILocalize mission4_sel;
	
	public GameObject mission1Button;
	public GameObject mission2Button;
	public GameObject mission3Button;
	public GameObject mission4Button;
	public GameObject mission1ButtonSel;
	public GameObject mission2ButtonSel;
	public GameObject mission3ButtonSel;
	public GameObject mission4ButtonSel;
	
	public UIWidget SwipeArea;
	
	/// <summary>
	/// Lock notices for chapters 3 to 5. CheckProgression shows, recolors and rekeys them by player
	/// rank and progress.
	/// </summary>
	public UILocalize unlockLevel_Title;
	public UILocalize unlockLevel;
	public UILocalize unlockLevel_Boss;
	
	/// <summary>
	/// Direction of the turn in progress. Update reuses it for the remaining queued steps.
	/// </summary>
	private ERotDirection m_eRotDir = ERotDirection.DirectionDown;
	/// <summary>
	/// True from the start of a step until the first completion callback. While set, swipes are
	/// dropped and Update holds back the next step.
	/// </summary>
	private bool imTurning;
	
	private String	locTitle;
	private String locBrief;

	/// <summary>
	/// Steps still to start. Rotate decrements it before tweening, so a value of 1 means the step
	/// being started is the last.
	/// </summary>
	private int m_iRotNumber;

	// -------------------------------------------------------------------------
	// Methods
	// -------------------------------------------------------------------------

	void Start()
	{
		// Reset to 0 so the '!= chapter' tests in SetLastChapterUnlocked pass on entry and the
		// wheel turns to the last unlocked chapter.
		SRC_LevelSectionLoadLevel.selectedChapter = 0;

        MonoSingleton<com.sellaria.InputManager>.Instance.AddListener(this);
        MonoSingleton<com.sellaria.InputManager>.Instance.EnableAreaGesture(true);

        MonoSingleton<com.sellaria.InputManager>.Instance.AddAreaGestureWidget(SwipeArea);
		
		ShowLevels();
		StartCoroutine(MonoSingleton<SRC_MainMenu>.Instance.ClickButtonDelayed());
        // Assigned before the first Update, which uses them. GameObject.Find only returns active
        // objects, so these must be active at start.
        btn1change = GameObject.Find("01 Button Lvl");
        btn2change =  GameObject.Find("05 Button Lvl");
	}
	
	void Update() 
	{
        // Continues a multi-step turn: once a step clears imTurning, the next frame starts the
        // following step in the same direction.
        if (m_iRotNumber > 0 && !imTurning)
		{
			Rotate(m_eRotDir);
		}
        // Runs every frame and looks buttons up by name. The '01' to '04' button objects must stay
        // present and active, or GameObject.Find returns null and this throws.
        CheckforChangedButtonConditionFTUE();

	}


    /// <summary>
    /// Each call forces '01 Button Lvl' on and '05 Button Lvl' off, and rekeys the Title labels of
    /// buttons 02 and 03, both Normal and Selected, to the mission 2 and mission 3 keys.
    /// </summary>
    public void CheckforChangedButtonConditionFTUE()
    {

        GameObject GoNormalBtn2 = null;
        GameObject GoNormalBtn3 = null;

        GoNormalBtn2 = GameObject.Find("02 Button Lvl").transform.FindChild("Normal").gameObject;
        GoNormalBtn3 = GameObject.Find("03 Button Lvl").transform.FindChild("Normal").gameObject;

        btn1change.SetActive(true);
        btn2change.SetActive(false);

        // Only children named 'Title' under Font_Resize1 are rekeyed. Other UILocalize components
        // there keep their keys.
        UILocalize[] GoTitle2 = GameObject.Find("02 Button Lvl").transform.FindChild("Normal").transform.FindChild("Font_Resize1").GetComponentsInChildren<UILocalize>();
        foreach (UILocalize localsize in GoTitle2)
        {
            if (localsize.gameObject.name == "Title")
            {
                localsize.key = "LevelSelection_But_Mission2";
                localsize.Localize();
            }

        }

        UILocalize[] GoTitle_Select2 = GameObject.Find("02 Button Lvl").transform.FindChild("Selected").transform.FindChild("Font_Resize1").GetComponentsInChildren<UILocalize>();
        foreach (UILocalize localsize in GoTitle_Select2)
        {
            if (localsize.gameObject.name == "Title")
            {
                localsize.key = "LevelSelection_But_Mission2";
                localsize.Localize();
            }

        }
        


        UILocalize[] GoTitle3 = GameObject.Find("03 Button Lvl").transform.FindChild("Normal").transform.FindChild("Font_Resize1").GetComponentsInChildren<UILocalize>();
        foreach (UILocalize localsize in GoTitle3)
        {
            if (localsize.gameObject.name == "Title")
            {
                localsize.key = "LevelSelection_But_Mission3";
                localsize.Localize();
            }

        }

        UILocalize[] GoTitle_Select3 = GameObject.Find("03 Button Lvl").transform.FindChild("Selected").transform.FindChild("Font_Resize1").GetComponentsInChildren<UILocalize>();
        foreach (UILocalize localsize in GoTitle_Select3)
        {
            if (localsize.gameObject.name == "Title")
            {
                localsize.key = "LevelSelection_But_Mission3";
                localsize.Localize();
            }

        }

        // While button 04 shows its Selected child, button 01 is put back to its Normal child
        // every frame.
        if (GameObject.Find("04 Button Lvl").transform.FindChild("Selected").gameObject.activeSelf)
        {
            // Active L1
            GameObject.Find("01 Button Lvl").transform.FindChild("Normal").gameObject.SetActive(true);
            GameObject.Find("01 Button Lvl").transform.FindChild("Selected").gameObject.SetActive(false);
            Debug.Log("in CheckforChangedButtonConditionFTUE");
        }
    }


	/// <summary>
	/// Clears queued steps, then either unlocks everything under cheats or turns the wheel to the
	/// chapter of the last unlocked level.
	/// </summary>
	public void ShowLevels()
	{
		m_iRotNumber = 0;
		
		if (MonoSingleton<CheatsManager>.Instance != null && MonoSingleton<CheatsManager>.Instance.CheatsEnabled)
			EnableAllMissions();
		else
			SetLastChapterUnlocked();
	}
	
	/// <summary>
	/// Maps the save's last unlocked level to a number of down steps. Chapter 1 levels need no
	/// turn, so buttons[0] is handled directly, and a level 4 counts toward the next chapter, so
	/// eChapter2Level4 gives 2 steps. For eChapter3Level2, m_iRotNumber becomes 2, Rotate drops it
	/// to 1 and starts the first step, and Update starts the second after ChangeButtons clears
	/// imTurning. Values not listed match no case and leave the wheel unturned.
	/// </summary>
	public void SetLastChapterUnlocked()
	{
        Debug.Log("SaveGameManager.Instance.PlayerSlot.LastLevelUnlocked " + SaveGameManager.Instance.PlayerSlot.LastLevelUnlocked + " SRC_LevelSectionLoadLevel.selectedChapter " + SRC_LevelSectionLoadLevel.selectedChapter);

		switch(SaveGameManager.Instance.PlayerSlot.LastLevelUnlocked)
		{
			case ELevels.eNoLevel:
			case ELevels.eChapter1Level1:
			case ELevels.eChapter1Level2:
			case ELevels.eChapter1Level3:
			case ELevels.eChapter1Level4:
				if(SRC_LevelSectionLoadLevel.selectedChapter != 1)
					ChangeButtons(buttons[0]);
				break;
			
		

			case ELevels.eChapter2Level1:
			case ELevels.eChapter2Level2:
			case ELevels.eChapter2Level3:
			if(SRC_LevelSectionLoadLevel.selectedChapter != 2)
			{
				m_iRotNumber = 1;
				Rotate(ERotDirection.DirectionDown);
			}
			break;

			case ELevels.eChapter2Level4:
			case ELevels.eChapter3Level1:
			case ELevels.eChapter3Level2:
			case ELevels.eChapter3Level3:
			if(SRC_LevelSectionLoadLevel.selectedChapter != 3)
			{
				m_iRotNumber = 2;
				Rotate(ERotDirection.DirectionDown);
			}
			break;

			case ELevels.eChapter3Level4:
			case ELevels.eChapter4Level1:
			case ELevels.eChapter4Level2:
			case ELevels.eChapter4Level3:
			if(SRC_LevelSectionLoadLevel.selectedChapter != 4)
			{
				m_iRotNumber = 3;
				Rotate(ERotDirection.DirectionDown);
			}
			break;

			case ELevels.eChapter4Level4:
			case ELevels.eChapter5Level1:
			case ELevels.eChapter5Level2:
			case ELevels.eChapter5Level3:
			case ELevels.eChapter5Level4:
			if(SRC_LevelSectionLoadLevel.selectedChapter != 5)
			{
				m_iRotNumber = 4;
				Rotate(ERotDirection.DirectionDown);
			}
			break;
		}
	}

    /// <summary>
    /// Toggled every frame by CheckforChangedButtonConditionFTUE. Found by name in Start.
    /// </summary>
    GameObject btn1change;
    GameObject btn2change;
	
	/// <summary>
	/// Starts one step for all five buttons. iTween's RotateBy takes amounts as fractions of a full
	/// turn, so 0.125 is 45 degrees, run linearly over turnTime. Every tween calls ChangeButtons
	/// with its own button when done, so five callbacks follow each step.
	/// </summary>
	void Rotate(ERotDirection direction)
	{
        MonoSingleton<SRC_MainMenu>.Instance.SoundFXCookeryBook.ExecuteRecipe(Recipe.ERecipeName.eMenuChapterWheelAudio);
		// Decremented here, so callers set the total step count before calling.
		m_iRotNumber--;
		
		imTurning = true;	
		m_eRotDir = direction;
		
		if(m_eRotDir == ERotDirection.DirectionDown)
		{
			for(int i=0; i<5;i++)
			{
				// A button near 270 degrees is at the end of the down travel. It is snapped to 135
				// first, so this step carries it to 90 at the other end. Over one down step 0 goes
				// to 315 (the selected slot), 315 goes to 270, and 270 goes to 90.
				if (buttons[i].transform.rotation.eulerAngles.z < 271F)
				{
					if (buttons[i].transform.rotation.eulerAngles.z > 269F)
						buttons[i].transform.rotation = Quaternion.Euler(0,0,135);
				}
				iTween.RotateBy(buttons[i], iTween.Hash("name",buttons[i].name,"z",-0.125f, "easeType", iTween.EaseType.linear, "time", turnTime, "oncomplete", "ChangeButtons","oncompletetarget", this.gameObject,"oncompleteparams",buttons[i]));
			}
			}
		else if(m_eRotDir == ERotDirection.DirectionUp)
		{
			for(int i=0; i<5;i++)
			{
				// Mirror of the down case: a button near 135 is snapped to 270, so this step
				// brings it to 315, while 90 moves to 135.
				if (buttons[i].transform.rotation.eulerAngles.z < 136F)
				{
					if (buttons[i].transform.rotation.eulerAngles.z > 134F)
						buttons[i].transform.rotation = Quaternion.Euler(0,0,270);
				}
				iTween.RotateBy(buttons[i], iTween.Hash("name",buttons[i].name,"z",0.125f, "easeType", iTween.EaseType.linear, "time", turnTime, "oncomplete", "ChangeButtons","oncompletetarget", this.gameObject,"oncompleteparams",buttons[i]));
			}
		}		
	}

	#region IInputListener implementation
	
	/// <summary>
	/// Drag, tilt and tap do nothing; only swipes turn the wheel.
	/// </summary>
	public void OnDrag(DragGesture gesture, Vector2 vNormalizedDistance, GameObject startDrag)
	{
	}
	
	public void OnTilt(Vector3 vTilt)
	{
	}
	
	public void OnTap(TapGesture gesture, GameObject startTap)
	{
	}
	
	/// <summary>
	/// A swipe queues exactly one step and is dropped while a step is in progress. Left and right
	/// swipes are ignored.
	/// </summary>
	public void OnSwipe(SwipeGesture gesture, GameObject startSwipe)
	{
		if(gesture.Direction == FingerGestures.SwipeDirection.Down)
		{
			if(!imTurning)
			{
                m_iRotNumber = 1;
				Rotate(ERotDirection.DirectionDown);
			}
		}
		else if(gesture.Direction == FingerGestures.SwipeDirection.Up)
		{
			if(!imTurning)
			{
                m_iRotNumber = 1;
				Rotate(ERotDirection.DirectionUp);
			}
		}
	}
	
	/// <summary>
	/// Completion callback for each button's tween. It picks the button's child by resting angle:
	/// 315 is the selected slot, about 0 the next slot, and anything else the rest. Only the button
	/// at 315 fills in the chapter, with its UILabel text appended to 'Chapter', so label '3' gives
	/// 'Chapter3'.
	/// </summary>
	private void ChangeButtons(GameObject buttons)
	{
		// Runs once per button, so the coroutine and ResetButtons run five times per step.
		StartCoroutine(MonoSingleton<SRC_MainMenu>.Instance.ClickButtonDelayed());
		ResetButtons();
        Debug.Log(" In ChangeButtons");
		
		
		if(buttons.transform.rotation.eulerAngles.z > 314F && buttons.transform.rotation.eulerAngles.z < 316F)
		{
                buttons.transform.GetComponentInChildren<SRC_EnableChild>().EnableChild(0);
                string chapter = "Chapter" + buttons.transform.GetComponentInChildren<UILabel>().text;
				
				if (MonoSingleton<CheatsManager>.Instance != null && MonoSingleton<CheatsManager>.Instance.CheatsEnabled)
					EnableAllMissions();
				else
					CheckProgression(chapter, SaveGameManager.Instance.PlayerSlot.LastLevelUnlocked);
				
				SetLevelButtons(chapter);
		}
		else if(buttons.transform.rotation.eulerAngles.z > -0.1 && buttons.transform.rotation.eulerAngles.z < 0.1)
		{
                buttons.transform.GetComponentInChildren<SRC_EnableChild>().EnableChild(1);
		}
		else
		{
            buttons.transform.GetComponentInChildren<SRC_EnableChild>().EnableChild(2);
		}
		// Cleared by the first of the five callbacks, which lets Update or a swipe start the next
		// step.
		imTurning = false;
	}
	
	/// <summary>
	/// Maps 'Chapter1' to 'Chapter5' to title and briefing keys and stores the chapter number for
	/// loading. Any other string changes neither the keys nor the chapter, so the keys from the
	/// previous call are reused.
	/// </summary>
	private void SetLevelButtons(String level)
	{
		if(level == "Chapter1")
		{
            locTitle = "LevelSelection_Chapter_Title_1";
            locBrief = "LevelSelection_Box_Briefing_10";
            SRC_LevelSectionLoadLevel.selectedChapter = 1;
		}
		
		if(level == "Chapter2")
		{
            locTitle = "LevelSelection_Chapter_Title_2";
			locBrief = "LevelSelection_Box_Briefing_20";
			SRC_LevelSectionLoadLevel.selectedChapter = 2;
		}

        if (level == "Chapter3")
		{
            locTitle = "LevelSelection_Chapter_Title_3";
			locBrief = "LevelSelection_Box_Briefing_30";
			SRC_LevelSectionLoadLevel.selectedChapter = 3;
		}

        if (level == "Chapter4")
		{
            locTitle = "LevelSelection_Chapter_Title_4";
			locBrief = "LevelSelection_Box_Briefing_40";
			SRC_LevelSectionLoadLevel.selectedChapter = 4;
		}
		
		if(level == "Chapter5")
		{
            locTitle = "LevelSelection_Chapter_Title_5";
            locBrief = "LevelSelection_Box_Briefing_50";
			SRC_LevelSectionLoadLevel.selectedChapter = 5;
		}

		String str = buttons[0].transform.GetComponentInChildren<UILabel>().text;
		
		// The heading key is fixed. The chapter shows through the briefing and through the chapter
		// title key given to all eight mission labels.
		levelTitle.key = "Endless_03";	
		levelTitle.Localize();
		
		levelBrief.key = locBrief;
		levelBrief.Localize();
		
		
		
		mission1.key = locTitle;
		mission1.Localize();
		
		mission2.key = locTitle;
		mission2.Localize();

		mission3.key = locTitle;
		mission3.Localize();
		
		mission4.key = locTitle;
		mission4.Localize();
		
		mission1_sel.key = locTitle;
		mission1_sel.Localize();
		
		mission2_sel.key = locTitle;
		mission2_sel.Localize();

		mission3_sel.key = locTitle;
		mission3_sel.Localize();
		
		mission4_sel.key = locTitle;
		mission4_sel.Localize();
	}
	
	/// <summary>
	/// The &gt;= tests rely on ELevels being ordered by progression. Mission n of a chapter opens
	/// once the level before it is unlocked, and mission 1 of chapter N needs chapter N-1's level
	/// 4.
	/// </summary>
	private	void CheckProgression(string chapter, ELevels lastLevel)
	{

        PlayerProfile PlayerInfo = SaveGameManager.Instance.PlayerSlot;
		// Missions 1 to 3 start disabled. Mission 4 keeps its state until a branch below sets it.
		EnableChapter(false, false, false);

        if (chapter == "Chapter1")
		{
            unlockLevel.gameObject.SetActive(false);
            unlockLevel_Boss.gameObject.SetActive(false);
            unlockLevel_Title.gameObject.SetActive(false);

			// Chapter 1 mission 1 is always available. Missions 2 to 4 unlock as the chapter 1
			// level before each is won.
			EnableChapter(true, lastLevel >= ELevels.eChapter1Level1, lastLevel >= ELevels.eChapter1Level2, lastLevel >= ELevels.eChapter1Level3);
            
            //issue with redirect from Endless Levels to Story mission. ELN selected on CS. Story mission Ch1 CS displays ELN
            if (GameObject.Find("04 Button Lvl").transform.FindChild("Selected").gameObject.activeSelf)
            {
                GameObject.Find("01 Button Lvl").transform.FindChild("Selected").gameObject.SetActive(false);
            }
            Debug.Log(" In CheckProgression");
			
        }

        if (chapter == "Chapter2")
		{
            unlockLevel.gameObject.SetActive(false);
            unlockLevel_Boss.gameObject.SetActive(false);
            unlockLevel_Title.gameObject.SetActive(false);
			EnableChapter(lastLevel >= ELevels.eChapter1Level4, lastLevel >= ELevels.eChapter2Level1, lastLevel >= ELevels.eChapter2Level2, lastLevel >= ELevels.eChapter2Level3);
		}

        if (chapter == "Chapter3")
		{
            // Chapters 3, 4 and 5 also need player rank 2, 3 and 4. Below that rank all three
            // missions stay locked and the notice shows in white with the chapter's keys. With
            // enough rank the notice is greyed and shown only until the previous chapter's level 4
            // is unlocked.
            if ((int)PlayerInfo.Rank >= 2)
            {
                unlockLevel.gameObject.GetComponent<UILabel>().color = new Color(0.38f, 0.38f, 0.38f);

                if (lastLevel >= ELevels.eChapter2Level4)
                    unlockLevel.gameObject.SetActive(false);
                else
                    unlockLevel.gameObject.SetActive(true);

                EnableChapter(lastLevel >= ELevels.eChapter2Level4, lastLevel >= ELevels.eChapter3Level1, lastLevel >= ELevels.eChapter3Level2);
            }
            else
            {
                unlockLevel_Title.gameObject.SetActive(true);
                unlockLevel.gameObject.GetComponent<UILabel>().color = new Color(1f, 1f, 1f);
                unlockLevel.gameObject.SetActive(true);
                unlockLevel.key = "LevelSelection_Unlock_Ch3";
                unlockLevel.Localize();

                unlockLevel_Boss.gameObject.SetActive(true);
                unlockLevel_Boss.key = "LevelSelection_Unlock_Ch3_Boss";
                unlockLevel_Boss.Localize();
                EnableChapter(false, false, false);
            }
            // Mission 4 ends enabled for chapters 3 to 5 whatever the rank branch did.
            EnableBonusLevel(Unlock.EType.NaviBandLvl3);
		}

        if (chapter == "Chapter4")
		{
            if ((int)PlayerInfo.Rank >= 3)
            {
                unlockLevel.gameObject.GetComponent<UILabel>().color = new Color(0.38f, 0.38f, 0.38f);

                if (lastLevel >= ELevels.eChapter3Level4)
                    unlockLevel.gameObject.SetActive(false);
                else
                    unlockLevel.gameObject.SetActive(true);

                EnableChapter(lastLevel >= ELevels.eChapter3Level4, lastLevel >= ELevels.eChapter4Level1, lastLevel >= ELevels.eChapter4Level2);
            }
            else
            {
                unlockLevel_Title.gameObject.SetActive(true);
                unlockLevel.gameObject.GetComponent<UILabel>().color = new Color(1f, 1f, 1f);
                unlockLevel.gameObject.SetActive(true);
                unlockLevel.key = "LevelSelection_Unlock_Ch4";
                unlockLevel.Localize();

                unlockLevel_Boss.gameObject.SetActive(true);
                unlockLevel_Boss.key = "LevelSelection_Unlock_Ch4_Boss";
                unlockLevel_Boss.Localize();

                EnableChapter(false, false, false);
            }
            EnableBonusLevel(Unlock.EType.NaviBandLvl4);
        }
      
        if (chapter == "Chapter5")
		{
            if ((int)PlayerInfo.Rank >= 4)
            {
                unlockLevel.gameObject.GetComponent<UILabel>().color = new Color(0.38f, 0.38f, 0.38f);

                if (lastLevel >= ELevels.eChapter4Level4)
                    unlockLevel.gameObject.SetActive(false);
                else
                    unlockLevel.gameObject.SetActive(true);

                EnableChapter(lastLevel >= ELevels.eChapter4Level4, lastLevel >= ELevels.eChapter5Level1, lastLevel >= ELevels.eChapter5Level2);
            }
            else
            {
                unlockLevel_Title.gameObject.SetActive(true);
                unlockLevel.gameObject.GetComponent<UILabel>().color = new Color(1f, 1f, 1f);
                unlockLevel.gameObject.SetActive(true);
                unlockLevel.key = "LevelSelection_Unlock_Ch5";
                unlockLevel.Localize();

                unlockLevel_Boss.gameObject.SetActive(true);
                unlockLevel_Boss.key = "LevelSelection_Unlock_Ch5_Boss";
                unlockLevel_Boss.Localize();
                EnableChapter(false, false, false);
            }
            EnableBonusLevel(Unlock.EType.NaviBandLvl5);
		}
	}	
	
	/// <summary>
	/// The three-argument overload plus mission 4 makes all four missions pressable.
	/// </summary>
	private void EnableAllMissions()
	{
		EnableChapter(true, true, true);
		BoxCollider collider = mission4Button.GetComponent<BoxCollider>();
		collider.enabled = true;
		myUpdateColor(mission4Button, true);
	}
	
	/// <summary>
	/// The collider decides whether the button takes clicks, and myUpdateColor tints it to match.
	/// False leaves the button in place but unclickable.
	/// </summary>
	private void EnableChapter(bool bValue1, bool bValue2, bool bValue3, bool bValue4)
	{
		//m1 b1
		BoxCollider collider = mission1Button.GetComponent<BoxCollider>();
		collider.enabled = bValue1;
		myUpdateColor(mission1Button, bValue1);
		
		//m2 b2
		collider = mission2Button.GetComponent<BoxCollider>();
		collider.enabled = bValue2;
		myUpdateColor(mission2Button, bValue2);

		//m3 b3
		collider = mission3Button.GetComponent<BoxCollider>();
		collider.enabled = bValue3;
		myUpdateColor(mission3Button, bValue3);
		
		//m4 b4
		collider = mission4Button.GetComponent<BoxCollider>();
		collider.enabled = bValue4;
		myUpdateColor(mission4Button, bValue4);
	}

    /// <summary>
    /// Same as the four-argument form but leaves mission 4 untouched, so callers set it separately.
    /// </summary>
    private void EnableChapter(bool bValue1, bool bValue2, bool bValue3)
    {
        //m1 b1
        BoxCollider collider = mission1Button.GetComponent<BoxCollider>();
        collider.enabled = bValue1;
        myUpdateColor(mission1Button, bValue1);

        //m2 b2
        collider = mission2Button.GetComponent<BoxCollider>();
        collider.enabled = bValue2;
        myUpdateColor(mission2Button, bValue2);

        //m3 b3
        collider = mission3Button.GetComponent<BoxCollider>();
        collider.enabled = bValue3;
        myUpdateColor(mission3Button, bValue3);
    }
	
	/// <summary>
	/// Passes the flag to every UIButton on the object, with true as the second argument, so all of
	/// them retint.
	/// </summary>
	private void myUpdateColor(GameObject item, Boolean value)
	{
		UIButton[] buttons = item.GetComponents<UIButton>();
		foreach (UIButton btn in buttons)
		{
			btn.UpdateColor(value, true);
		}
	}

    /// <summary>
    /// Turns mission 4 on, both collider and color, on every call.
    /// </summary>
    private void EnableBonusLevel(Unlock.EType eType)
    {
        BoxCollider collider = mission4Button.GetComponent<BoxCollider>();
        collider.enabled = true;
        myUpdateColor(mission4Button, true);
    }

	/// <summary>
	/// Turns the wheel down only, so the step count wraps around five chapters. From chapter 4 to 2
	/// it is 5 - (4 - 2) = 3 steps, and from 2 to 4 it is 2. selectedChapter is set at once, before
	/// the turn ends, and ChangeButtons sets it again when a button reaches the selected slot. This
	/// method does not check imTurning.
	/// </summary>
	public void OnChapterButtonClick(int iChapter)
	{
		int ichap = SRC_LevelSectionLoadLevel.selectedChapter;
		
		if(ichap != iChapter)
		{
			int iRot = 0;
			if(ichap > iChapter)
				iRot = 5 - (ichap - iChapter);
			else
				iRot = iChapter - ichap;
			
			m_iRotNumber = iRot;
            Rotate(ERotDirection.DirectionDown);
			
			SRC_LevelSectionLoadLevel.selectedChapter = iChapter;
		}		
	}

    /// <summary>
    /// Shows the normal mission buttons and hides their selected copies. ChangeButtons calls it on
    /// every tween completion.
    /// </summary>
    public void ResetButtons()
    {
        mission1Button.gameObject.SetActive(true);
        mission2Button.gameObject.SetActive(true);
        mission3Button.gameObject.SetActive(true);
        mission4Button.gameObject.SetActive(true);
        mission1ButtonSel.SetActive(false);
        mission2ButtonSel.SetActive(false);
        mission3ButtonSel.SetActive(false);
        mission4ButtonSel.SetActive(false);
    }

	#endregion
}

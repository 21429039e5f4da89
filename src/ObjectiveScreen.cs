/*
 * Fills the objective screen on Start from the current level's objectives in TaskToDoManager,
 * setting each task's label, completed or pending button, counts and slider. It then hides the
 * consumables, achievement popup and radar. Escape leaves for the tally through GameLogic.
 */
using UnityEngine;

public class ObjectiveScreen : MonoBehaviour 
{
	private UILabel CurrentScore;
	
	public UISlider[] levelSlider_btn;
	public UILabel[] ValueOwned_btn;
	public UILabel[] ValueNeeded_btn;
	
	
	private float m_fSliderValue;
	private int totalObjective;
	
	
	private VservPlugin vservPlugin;
	
	
	void Awake()
	{
	}
	
	protected void Start()
	{
		SetValues();
	}
	
	private void SetValues()
	{
	
	
		totalObjective=TaskToDoManager.Instance.currLevelObjective._Objective.Count;
		int i=0;
		foreach(TaskInfo t in TaskToDoManager.Instance.currLevelObjective._Objective)
		{
		
			// Button objects are found by name: "00_Buttons", "01_Buttons" and so on; a tenth
			// objective would look for "010_Buttons". The inspector arrays need at least as many
			// entries as there are objectives.
			string ButtonNameToAccess = "0"+i+"_Buttons";
			
			
			GameObject.Find(ButtonNameToAccess).gameObject.GetComponentInChildren<UILabel>().text = Localization.Localize(t.Localization_key);
			
			
			if(t.isCompleted)
			{
				
				GameObject.Find(ButtonNameToAccess).gameObject.transform.FindChild("ObjectiveButtonActive").gameObject.SetActive(true);
				GameObject.Find(ButtonNameToAccess).gameObject.transform.FindChild("ObjectiveButtonDeactive").gameObject.SetActive(false);
				
			}
			else
			{
			
				GameObject.Find(ButtonNameToAccess).gameObject.transform.FindChild("ObjectiveButtonActive").gameObject.SetActive(false);
				GameObject.Find(ButtonNameToAccess).gameObject.transform.FindChild("ObjectiveButtonDeactive").gameObject.SetActive(true);
				
				
			}
			
			// Shows the level counter plus one, so a currLevelCnt of 1 gives "2X". It is rewritten
			// on every pass of the loop.
			GameObject.Find("2X Name").gameObject.GetComponent<UILabel>().text=(TaskToDoManager.Instance.currLevelCnt + 1).ToString()+"X";
			
			ValueOwned_btn[i].text=t.isCompleted ? ((int)(t.GetTargetCount())).ToString() : ((int)t.GetCurrentCount()).ToString(); 
			ValueNeeded_btn[i].text=((int)t.GetTargetCount()).ToString();
			// Completed tasks show a full slider and the target as owned. Otherwise, for example,
			// 3 of 12 gives 0.25.
			m_fSliderValue = t.isCompleted ? 1  : t.GetCurrentCount() / t.GetTargetCount(); 
			
			
			levelSlider_btn[i].sliderValue = m_fSliderValue; 
			i++;
			
		}
		
		Debug.Log("in SetValues");
		
		if( GameObject.Find("Consumables") != null )
		{
			Debug.Log("Hide the consumable");
			GameObject.Find("Consumables").SetActive(false);
		}
		
		if( AchievementPopup.Instance != null )
		{
			Debug.Log("Hide the achivement popup");
			AchievementPopup.Instance.HideAcivement();
		}
		
		if( RadarActivator.Instance != null )
		{
			Debug.Log("Hide the radar");
			RadarActivator.Instance.DeactivateRadar();
			RadarActivator.Instance._RadarPanel.SetActive(false);
			RadarActivator.Instance._AlertTextObj.SetActive(false);
		}
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	
		if(Input.GetKeyDown(KeyCode.Escape))
            {
				GameLogic.Instance.GoToTally();
            }
	}
}

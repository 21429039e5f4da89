/*
 * On click, opens level selection with the story-mode click sound when a ranger already exists, or
 * opens ranger creation with the default click sound otherwise. The main menu is hidden in both
 * cases, and a Career analytics event is sent when the analytics manager exists.
 */
using UnityEngine;

public class SRC_RangerProfile : MonoBehaviour {

	public GameObject CreateRanger;
	public GameObject LevelSelection;
	public GameObject MainMenu;

	public GameObject  glow;
	
	// Use this for initialization
	void Start () {
		 
	}
	
	void OnClick()
	{
		if(SaveGameManager.Instance.DoesRangerExist())
		{
			NGUITools.SetActive(LevelSelection, true);
			MonoSingleton<SRC_LevelSelRotate>.Instance.ShowLevels();
			MonoSingleton<SRC_MainMenu>.Instance.SoundFXCookeryBook.ExecuteRecipe( Recipe.ERecipeName.eMenuStoryModeOnClickAudio ); 
		}
		else
		{
			MonoSingleton<SRC_MainMenu>.Instance.SoundFXCookeryBook.ExecuteRecipe( Recipe.ERecipeName.eMenuDefaultOnClickAudio ); 
			NGUITools.SetActive(CreateRanger, true);
		}
		
		NGUITools.SetActive(MainMenu,false);
		
		if( RalletecMobileAnalyticsManager.getInstance() )
		{
       		RalletecMobileAnalyticsManager.getInstance().SendEvent("Main_Menu", "Career", null, null, null );
        }
	}
	
}

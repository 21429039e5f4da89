/*
 * Turns the inspector-chosen chapter into a number from 1 to 5 and passes it to the level-select
 * rotator on click.
 */
using UnityEngine;

public class UIChapterButton : MonoBehaviour
{
	public EChapters m_Type;
	
	
	public void OnClick()
	{
		// A value outside Chapter1 to Chapter5 leaves chapter at 0, and the rotator is still
		// called.
		int chapter = 0;
		switch(m_Type)
		{
		case EChapters.Chapter1:
			chapter = 1;
			break;
		case EChapters.Chapter2:
			chapter = 2;
			break;
		case EChapters.Chapter3:
			chapter = 3;
			break;
		case EChapters.Chapter4:
			chapter = 4;
			break;
		case EChapters.Chapter5:
			chapter = 5;
			break;
		}
		
		MonoSingleton<SRC_LevelSelRotate>.Instance.OnChapterButtonClick(chapter);
	}
}

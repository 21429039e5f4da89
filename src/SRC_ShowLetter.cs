/*
 * On start, shows the cipher letter only when the last level played is chapter one, level one.
 */
using UnityEngine;

public class SRC_ShowLetter : MonoBehaviour {
		public GameObject letterCypher;
	// Use this for initialization
	void Start () {
		
		if(SaveGameManager.Instance.PlayerSlot.LastLevelPlayed == ELevels.eChapter1Level1)
		{
			NGUITools.SetActive(letterCypher, true) ;
		}
		
	
	}
}

/*
 * Sets the tally rank text from the saved player rank, and separately switches this object's label
 * pivot to left.
 */
using UnityEngine;

public class SRC_TallyAnimRankUp : MonoBehaviour {

	void AnimUpdateRankText()
	{
		Debug.Log("UPDATE RANK");
		
		TallyHudManager.Instance.SetRankText(SaveGameManager.Instance.PlayerSlot.Rank);
	}
	
	void AnimChangePivot()
	{
		Debug.Log("CHANGE TEXT PIVOT");
		
		gameObject.GetComponent<UILabel>().pivot = UIWidget.Pivot.Left;
	}
}

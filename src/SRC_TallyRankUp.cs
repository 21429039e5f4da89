/*
 * On click, plays the rank-up logo and text animations forward, then shows the items object and
 * plays its pop-up animation forward. A coroutine reverses that animation after two seconds and
 * hides the object one second later.
 */
using UnityEngine;
using System.Collections;

public class SRC_TallyRankUp : MonoBehaviour {
	
	public Animation logoRankUp;
	public Animation blackTextRankUp;
	public Animation itemsRankUp;
	
	void OnClick()
	{
		ActiveAnimation.Play(logoRankUp, "Tally_RankUp_Logo", AnimationOrTween.Direction.Forward);
		
		ActiveAnimation.Play(blackTextRankUp, "Tally_RankUp", AnimationOrTween.Direction.Forward);
		
		itemsRankUp.gameObject.SetActive(true);
		ActiveAnimation.Play(itemsRankUp, "PopUp_DailySupplyCrate_Items", AnimationOrTween.Direction.Forward);
		StartCoroutine(HideItems());
	}
	
	IEnumerator HideItems()
	{
		yield return new WaitForSeconds(2f);
		
		ActiveAnimation.Play(itemsRankUp, "PopUp_DailySupplyCrate_Items", AnimationOrTween.Direction.Reverse);
		
		yield return new WaitForSeconds(1f);
		
		itemsRankUp.gameObject.SetActive(false);
	}
}

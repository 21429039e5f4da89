/*
 * Shows an achievement popup. UpdateAchievement turns on obj_Act and fills levelTitle with the
 * challenge name followed by TaskToDoManager's localized completed text. It then starts a
 * coroutine that hides obj_Act after MsgTime seconds. Awake keeps the component alive across scene
 * loads.
 */
using System;
using System.Collections;
using UnityEngine;

public class AchievementPopup : MonoSingleton<AchievementPopup> {
	public UILabel levelTitle;
	public GameObject obj_Act;
	/// <summary>
	/// The delay is in seconds, so this default hides the popup almost at once unless the inspector
	/// sets a longer value.
	/// </summary>
	public float MsgTime = 0.001f;

	private void Awake() {
		UnityEngine.Object.DontDestroyOnLoad(this);
	}

	private void Start() {
	}

	private IEnumerator AchievementPopupScreen() {
		yield return new WaitForSeconds(MsgTime);
		obj_Act.SetActive(false);
	}

	public void UpdateAchievement(string strChallenge) {
		Debug.Log("Update Achievement Called " + strChallenge + "Completed !!");
		this.obj_Act.SetActive(true);
		this.levelTitle.text = strChallenge + " " + Localization.Localize(MonoSingleton<TaskToDoManager>.Instance.txt_completed);
		StartCoroutine(AchievementPopupScreen());
	}

	public void HideAcivement() {
		if (obj_Act != null) {
			obj_Act.SetActive(false);
		}
	}
	
	private void Update() {
	}
}

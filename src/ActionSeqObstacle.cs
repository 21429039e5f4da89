/*
 * When the collider named MSH_Ursa_Maximus enters this trigger, this clears the enemy's
 * m_ursaForward flag, sets its damage animation flag for one second and plays each assigned box
 * animation.
 */
using UnityEngine;
using System.Collections;

public class ActionSeqObstacle : MonoBehaviour
{
	public GameObject box1;
	public GameObject box2;
	public Animator animator;

	void OnTriggerEnter(Collider other)
	{
		if(other.name == "MSH_Ursa_Maximus") {
			MonoSingleton<ActionSeqEnemy>.Instance.m_ursaForward = false;
			MonoSingleton<ActionSeqEnemy>.Instance.UrsaGO.GetComponent<Animator>().SetBool("toDamage", true);
			// Resetting toDamage after one second keeps the damage animation from staying on.
			StartCoroutine (StopAnimation("toDamage"));
			if(box1) {
				box1.animation.Play();
			}
			if(box2) {
				box2.animation.Play();
			}
		}
		
	}

	IEnumerator StopAnimation(string to) {
		yield return new WaitForSeconds (1.0f);
		MonoSingleton<ActionSeqEnemy>.Instance.UrsaGO.GetComponent<Animator>().SetBool(to, false);
	}

}

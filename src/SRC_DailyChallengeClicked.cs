/*
 * Click handler with an empty body, so clicking this object has no effect.
 */
using UnityEngine;

public class SRC_DailyChallengeClicked : MonoBehaviour 
{
	void OnClick() 
	{
		
	}
}

/*
 * Click handler that ends the level through GameLogic.GoToTally.
 */
using UnityEngine;

public class ObjectiveScreenSkipPress : MonoBehaviour {

        private void OnClick() 
        {
							Debug.Log("Coming here at last ######################");
							GameLogic.Instance.GoToTally();
                        
        }
        
} 

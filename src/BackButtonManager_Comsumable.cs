/*
 * On Escape, jumps to the tally in story mode, or otherwise opens the objective screen, sets
 * player health to 0 and pauses. Each frame it also sets fromInventory true.
 */
using UnityEngine;

public class BackButtonManager_Comsumable : MonoBehaviour
{
    public GameObject ObjectiveScreen;
    /// <summary>
    /// Static so other back handlers share it; BackButtonManager_IngameInventory reads it to choose
    /// between its two screen sets.
    /// </summary>
    public static bool fromInventory = false;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        fromInventory = true;
        if (Input.GetKeyDown(KeyCode.Escape)) {
            Debug.Log("Back Key Implemented");

            if (GameLogic.Instance.IsStoryMode()) {
                GameLogic.Instance.GoToTally();
            } else {
                GameBehaviour.isObjectiveScreenOn = true;
                ObjectiveScreen.SetActive( true );
                PlayerHealth.Instance.Health = 0;

                GameLogic.Instance.Paused = true;
            }
        }
    }
}

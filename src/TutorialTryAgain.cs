/*
 * Holds the retry tutorial references. Activate shows tutorial_message, and
 * DeactivateDefaultTutorialMessages hides the defaultTutorialMessages group.
 */
using UnityEngine;

public class TutorialTryAgain : MonoSingleton<TutorialTryAgain>
{
    // Prefab references
    public GameObject tutorial_message;
    public bool BossBattleDeath;
    public GameObject defaultTutorialMessages;

    public float timer = 3.0f;

    public void Activate()
    {
        tutorial_message.SetActive(true);
    }

    public void DeactivateDefaultTutorialMessages()
    {
        defaultTutorialMessages.SetActive(false);
    }
}

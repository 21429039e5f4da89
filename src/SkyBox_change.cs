/*
 * Swaps the scene skybox on trigger entry, choosing the freefall or the normal material by
 * EnterFreeFall.
 */
using UnityEngine;

public class SkyBox_change : MonoBehaviour {

    public Material SkyBox;
    public Material SkyBoxFreefall;

    public bool EnterFreeFall = true;

    void OnTriggerEnter()
    {
        if(EnterFreeFall)
            RenderSettings.skybox = SkyBoxFreefall;
        else
            RenderSettings.skybox = SkyBox;
    }
}

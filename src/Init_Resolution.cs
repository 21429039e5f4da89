/*
 * Logs device and screen details, then scales screens larger than 800×1152 pixels so their shorter
 * side becomes 720 while keeping the aspect ratio, and finally initialises the Facebook handler.
 */
using UnityEngine;

public class Init_Resolution : MonoBehaviour
{
    void Start()
    {
        Debug.Log("Device model:" + SystemInfo.deviceModel);
        Debug.Log("Device name:" + SystemInfo.deviceName);
        Debug.Log("Device type:" + SystemInfo.deviceType);

        Debug.Log("LOG SCREEN " + Screen.width + " x " + Screen.height);
        foreach (Resolution res in Screen.resolutions)
        {
            Debug.Log("res: " + res.width + " x " + res.height);
        }

        int res1 = Screen.width * Screen.height;
        int res2 = 800 * 1152;

        if (res1 > res2)
        {

            float aRatio = (float)Screen.width / (float)Screen.height;
            Debug.Log("A RATIO :" + aRatio);
            if (aRatio > 1)
            {
                // Example: 1920×1080 exceeds the limit, aRatio ≈ 1.78, so the resolution becomes
                // 1280×720 full screen.
                int width = (int)(720 * aRatio);
                Screen.SetResolution(width, 720, true);
            }
            else
            {
                int height = (int)(720 / aRatio);
                Screen.SetResolution(720, height, true);
            }
        }

        Facebook_Handler.FB_Init();
    }
}

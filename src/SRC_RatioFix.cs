/*
 * Letterboxes or pillarboxes every camera outside layer 10 to a 16:9 viewport. The viewport is
 * computed at the end of the first frame from the aspect of the last entry in Screen.resolutions.
 */
using UnityEngine;
using System.Collections;

[ExecuteInEditMode]
public class SRC_RatioFix : MonoBehaviour {

    Resolution[] resolutions;

	void Start ()
    {
        StartCoroutine("Do");
	}

    IEnumerator Do()
    {
        yield return new WaitForEndOfFrame();
        resolutions = Screen.resolutions;

        float targetaspect = 16.0f / 9.0f; //If you want 19:10, set to 19.0f for example. 
        // Uses the last listed resolution, not the current window size.
        float windowaspect = (float)resolutions[resolutions.Length - 1].width / (float)resolutions[resolutions.Length - 1].height;
        
        // For example, a 4:3 screen gives 1.333/1.778 = 0.75, so the viewport is full width, 0.75
        // high and starts at y 0.125. A 21:9 screen gives about 1.3125, so the viewport is about
        // 0.762 wide and starts at x 0.119.
        float scaleheight = windowaspect / targetaspect;

        Camera[] camArray = FindObjectsOfType(typeof(Camera)) as Camera[];

        foreach (var camera in camArray)
        {
            // Cameras on layer 10 keep their existing viewport rect.
            if (camera.gameObject.layer != 10)
            {

                if (scaleheight < 1.0f)
                {
                    {
                        Rect rect = camera.rect;

                        rect.width = 1.0f;
                        rect.height = scaleheight;
                        rect.x = 0;
                        rect.y = (1.0f - scaleheight) / 2.0f;
                        camera.rect = rect;
                    }
                }
                else
                {
                    float scalewidth = 1.0f / scaleheight;
                    Rect rect = camera.rect;

                    rect.width = scalewidth;
                    rect.height = 1.0f;
                    rect.x = (1.0f - scalewidth) / 2.0f;
                    rect.y = 0;
                    camera.rect = rect;
                }
            }
        }
    }
}

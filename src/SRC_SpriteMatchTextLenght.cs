using UnityEngine;

public class SRC_SpriteMatchTextLenght : MonoBehaviour {
	
	public UILabel textToMatch;
	public UISprite slicedTexture;
	public float yOffset;
	
	void OnGUI()
	{
		// Get the scale of the parent text (it should be 1. In any case, perhaps we should add this
		// value as a multiplyer factor when we setup the scale of the background of the text).
		Vector3 parentScale = textToMatch.transform.localScale;
		// Get the relative size of the label (NGUI stuff)
		Vector3 relativeSize = textToMatch.relativeSize;
		
		// Calculate the height of the background texture
		Vector3 widgetLocalScale = slicedTexture.transform.localScale;
		// Example: label scale y 1, relativeSize y 3, yOffset 0.5 give a background scale y of
		// 3.5. This is recomputed on every GUI event.
		widgetLocalScale.y = (parentScale.y * relativeSize.y) + yOffset;
		
		// Setup the new scale of the background texture
		slicedTexture.transform.localScale = widgetLocalScale;
	}
}

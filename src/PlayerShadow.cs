/*
 * Fades the player's material colour toward a shadow colour while on_shadow is set, and back to
 * white when it clears, using static fields that PlayerShadow_trigger writes. t runs from 0 to 1
 * in about 0.1 s; with a 0.02 s physics step it rises 0.2 per step and reaches full colour in five
 * steps.
 */
using UnityEngine;

public class PlayerShadow : MonoBehaviour {

    public GameObject Player;
    public GameObject PlayerSkipjack;
    public static Color new_color;
	private Color lerpedColor;
	public static float t;
    public static bool on_shadow = false;
        
    void Awake(){
		new_color = Color.white;
	}
        
	void FixedUpdate () {
		if(on_shadow == true){
			lerpedColor = Color.Lerp(Color.white, new_color, t);
			if (t < 1f)
			{
				t += Time.deltaTime / 0.1f;
			}
			Player.GetComponent<Renderer>().material.SetColor ("_Color",lerpedColor);
			if(PlayerSkipjack != null){
				PlayerSkipjack.GetComponent<Renderer>().material.SetColor ("_Color",lerpedColor);
			}
		}
		// The fade back starts from the last shadow colour, since leaving the trigger keeps
		// new_color.
		if(on_shadow == false){	
			lerpedColor = Color.Lerp(new_color,Color.white,t);
			if (t < 1f)
			{
				t += Time.deltaTime / 0.1f;
			}
			Player.GetComponent<Renderer>().material.SetColor ("_Color",lerpedColor);
			if(PlayerSkipjack != null){
				PlayerSkipjack.GetComponent<Renderer>().material.SetColor ("_Color",lerpedColor);
			}
		}
	}
}

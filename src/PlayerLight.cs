/*
 * Starts the attached light without shadows; EnableShadows switches between hard shadows and none.
 */
using UnityEngine;

public class PlayerLight : MonoSingleton<PlayerLight> 
{
	// Use this for initialization
	void Start () 
	{
		light.shadows = LightShadows.None;
	}
	
	void FixedUpdate () 
	{
		
	}
	
	public void EnableShadows(bool on)
	{
		if (on)
		{
			light.shadows = LightShadows.Hard;
		}
		else
		{
			light.shadows = LightShadows.None;
		}
	}
}

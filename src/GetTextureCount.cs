/*
 * Component with empty Start and Update callbacks, so it does nothing.
 */
using UnityEngine;

public class GetTextureCount : MonoBehaviour 
{
	void Start () 
	{
		
	}
	
	void Update () 
	{
		
	}
}

/*
 * Tags a GameObject with the chunk type set in envType.
 */
using UnityEngine;

public class EnvironmentType : MonoBehaviour 
{
	public EChunkType envType;
}

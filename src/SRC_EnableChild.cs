/*
 * Activates only the child at the given index and deactivates every other one; an out-of-range
 * index deactivates all.
 */
using UnityEngine;

public class SRC_EnableChild : MonoBehaviour {

	public GameObject[] children;
	
	public void EnableChild(int index)
	{
		for(int i = 0; i<children.Length; i++)
		{
			if(i == index)
			{
				children[i].SetActive(true);
			}
			else
			{
				children[i].SetActive(false);
			}
		}
	}
}

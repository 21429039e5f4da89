/*
 * Static flag set true on Start and again every frame; nothing here clears it.
 */
using UnityEngine;

class PopUpState : MonoBehaviour
{

		public static bool IsActive = false;

		void Start()
		{
				IsActive = true;
				Debug.Log("POP UP IS ACTIVE");
		}

		void Update()
		{
				IsActive = true;
		}
}

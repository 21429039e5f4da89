/*
 * Holds profile and skin object references; Start and Update do nothing.
 */
using UnityEngine;

public class SRC_CheckProfile : MonoBehaviour {

	public GameObject profile;
	public GameObject noProfile;

	public GameObject skinMale;
	public GameObject skinFemale;

	void Start() {
	
	}

	void Update() {
	}

}

using UnityEngine;

public class TriggerFX : MonoBehaviour {

	public GameObject fx;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Fires on any collider, with no filter.
	/// </summary>
	void OnTriggerEnter (Collider other) {

		fx.particleSystem.Play();
	}
}

/*
 * When the player or the collider named CutlassCollision enters, plays the effect, hides the plant
 * and sends a silver coin to the HUD from this position.
 */
using UnityEngine;

public class TriggerFXPlants : MonoBehaviour {

	public GameObject fx;
	public GameObject plant;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter (Collider other) {
		if(other.gameObject.tag == "Player" || other.name == "CutlassCollision") {
			fx.particleSystem.Play();
			plant.SetActive(false);
			// The object tagged CoinFxManager and its child CoinFXManager are looked up again on
			// every hit.
			GameObject CoinFxManager = GameObject.FindWithTag("CoinFxManager");
			CoinFxManager.transform.FindChild("CoinFXManager").GetComponent<CoinPickupFx>().MoveCoinToHud_Silver(transform.position);
		}
	}
}

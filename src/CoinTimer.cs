/*
 * Counts down one second from each enable in fixed steps, then asks CoinPickupFx to disable this
 * coin.
 */
using UnityEngine;

public class CoinTimer : MonoBehaviour {

	public float timer = 1.0f;

	void Start () {
	
	}

	void OnEnable () {
		timer = 1.0f;
	}

	void FixedUpdate() {
		timer -= Time.deltaTime;
		if (timer <=0.0f) {
			MonoSingleton<CoinPickupFx>.Instance.DisableCoin(transform.gameObject);
		}
	}

}

/*
 * Moves a projectile each frame along the player's forward direction captured when it starts. Its
 * speed is its own plus the player's current speed. On touching an object named Enemy or Enemy2 it
 * hits it, runs the enemy-hit recipe, spawns an explosion and destroys itself. Otherwise it
 * destroys itself after m_timer seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerJumpJackAmmo : MonoBehaviour 
{
	public GameObject explosionFX;
    public float m_timer = 5.0f;
	public float m_speed = 1f;
	private Vector3 m_currentFwd;

	// Use this for initialization
	void Start () 
	{
		m_currentFwd = Player.Instance.playerForward;
		// Unparented so later player movement no longer carries the projectile along.
		transform.parent = null;
		StartCoroutine(DieAfter(m_timer));
	}
	
	// Update is called once per frame
	void Update () 
	{
		transform.position += m_currentFwd * Time.deltaTime * (m_speed + PlayerSpeed.Instance.GetCurrentSpeed());
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.name == "Enemy" || other.name == "Enemy2")
		{
			other.GetComponent<Enemy>().OnHit();
			CookeryBook book = CookeryLibrary.Instance.GetBook("Player");
			if (book != null)
				book.ExecuteRecipe(Recipe.ERecipeName.eEnemyHit);
			Instantiate(explosionFX, transform.position, transform.rotation);
			Destroy(gameObject);
		}
	}
	
	public IEnumerator DieAfter(float time)
	{
		yield return new WaitForSeconds(time);
		
		if (gameObject != null)
		{
			Destroy(gameObject);
		}
	}
}

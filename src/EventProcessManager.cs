/*
 * Singleton kept across scene loads that turns distance updates into two spawn flags: one for
 * Ursa, only on jungle levels, and one for a powerup. Each flag is raised once the distance since
 * its last reset exceeds its spawn distance. It stays raised until the matching reset method
 * records the current endless distance as the new start.
 */
using System;
using UnityEngine;

public class EventProcessManager : MonoSingleton<EventProcessManager>
{
	
	public float ursaSpawnDistance;
	
	public float ursaStartDistance;
	
	public bool bTryToSpawnUrsa ;
	
	private bool bJungleLevel;
	
	//Powerup
	public float powerUpSpawnDistance;
	
	public float powerUpStartDistance;
	
	public bool  bPowerUpSpawned;

	void Start(){
		
		
		UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
	}
	
	// Update is called once per frame
	protected void Update () 
	{

	}

	public void UpdateActualDistanceCovered(float distance)
	{
		// Example: with start 200 and spawn distance 500, the flag rises once distance passes 700.
		if(bJungleLevel && 
			!bTryToSpawnUrsa &&
			(distance - ursaStartDistance) > ursaSpawnDistance)
		{
			bTryToSpawnUrsa = true;
			
		}
		
		if(!bPowerUpSpawned &&
			(distance - powerUpStartDistance) > powerUpSpawnDistance)
		{
			Debug.Log("!!!! Poweup Spawing Time has arrived !!!!!!!");
			bPowerUpSpawned = true;
		}		
	}
	
	public void UrsaSpawnedResetDistanceData()
    {
        
        ursaStartDistance = PlayerProgressionManager.Instance.ActualDistanceEndless;
        bTryToSpawnUrsa = false;
        
    }

	public void ResetPowerupSpawnDistance()
	{
		
		powerUpStartDistance = PlayerProgressionManager.Instance.ActualDistanceEndless;
       	bPowerUpSpawned = false;
	}

	internal void IsJungleLevel(bool isit)
	{
		bJungleLevel = isit;
		bTryToSpawnUrsa = false;
		
		Debug.Log("IS JUNGLE LEVEL LOADED " + isit);
	}
}

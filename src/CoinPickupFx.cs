using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// Flies collected coins from the 3D world to the credits HUD through the FX camera, reusing pooled
/// coin objects.
/// </summary>
public class CoinPickupFx : MonoSingleton<CoinPickupFx> {
	
	public GameObject coinToCreate;
	
	public Vector3 initialPosition;
	private Camera uiCamera; //reference to 2D UI camera
	public Camera fxCamera; //reference to the FX camera
	public int zDistance; //distance of the camera
	public float[] offset;
	
	public GameObject GoldCoinToCreate;
	private List<GameObject> CoinsPool = new List<GameObject>();
	
	private float timeToDie = 1.0f;
	
	void Start () {
		uiCamera = (GameObject.Find("2D UICamera")).camera;
		int initialSize = 10;
		// Ten coins are made ready at start so early pickups do not call Instantiate.
		Preload(coinToCreate, initialSize);
	}
	
	private void Preload(GameObject coin, int quantity)
	{
		for (int i = 0; i < quantity; ++i)
	    {
	        // Preload instantiates coinToCreate, whatever coin is passed in.
	        GameObject instance = (GameObject)Instantiate(coinToCreate);
	        instance.SetActive(false);
			instance.AddComponent<CoinTimer>();
			CoinsPool.Add(instance); 
	    }
	}
	
	private GameObject GetFromPool(Vector3 pos)
	{
		
		if(CoinsPool.Count > 0)
		{
			GameObject obj = CoinsPool[CoinsPool.Count-1];
			
			CoinsPool.RemoveAt(CoinsPool.Count-1);
			
			obj.transform.position = pos;
			obj.SetActive(true);
			
			return obj;
		} 
		
		// Once the pool is empty a new coin is created, and it has no CoinTimer like the preloaded
		// ones.
		GameObject newCoin = (GameObject)Instantiate(coinToCreate, pos, Quaternion.identity);
		return newCoin;
	}
	
	public void DisableCoin(GameObject coin)
	{
		coin.SetActive(false);
		CoinsPool.Add(coin);
	}
	
	/// <summary>
	/// Coroutine. With the credit magnet active, the coin first flies to the player for 0.5 s, then
	/// goes on from there to the HUD.
	/// </summary>
	public IEnumerator OnCollected(GameObject bi)
	{
		GameObject newCoin = null;
		
		//Consumables
		// checks if credit magnet is available or not
		if (PlayerConsumablesManager.Instance.IsConsumableActivated(Consumable.EType.CreditMagnet))
		{
			Vector3 endPosition = Player.Instance.GetComponentInChildren<CharacterController> ().transform.position; //the transform we defined as the coin's destination
			// World to screen through the main camera, then screen to world through the FX camera
			// at zDistance, so the coin shows on the FX layer.
			endPosition = Camera.mainCamera.WorldToScreenPoint(endPosition);
			endPosition.z = zDistance;
			endPosition = fxCamera.ScreenToWorldPoint(endPosition); //convert target from 2D UI to 3D FX
			
			initialPosition = bi.transform.position;
			initialPosition = Camera.mainCamera.WorldToScreenPoint(initialPosition);
			// initialPosition keeps the screen z from the main camera, so its depth is not
			// zDistance.
			initialPosition = fxCamera.ScreenToWorldPoint(initialPosition);

			newCoin = GetFromPool(initialPosition);
			
			iTween.MoveTo
			(newCoin, iTween.Hash("x", endPosition.x, "y", endPosition.y,"z", endPosition.z, "easeType", iTween.EaseType.easeOutBack, "time", 0.5f)); 
			iTween.RotateBy (newCoin, iTween.Hash("y", 0.75f, "time", 0.4f, "easetype", iTween.EaseType.easeInOutQuad)); 
			yield return new WaitForSeconds(0.5f);

		}

		GameObject coinGUI = GameObject.Find("Credits Text"); //We find the GUI element
		
		Vector3 endPosition1 = uiCamera.WorldToScreenPoint(coinGUI.transform.position); //the transform we defined as the coin's destination
		endPosition1.z = zDistance; //we set the same zDistance to the destination, could be different according to the GUI camera
		endPosition1 = fxCamera.ScreenToWorldPoint(endPosition1); //convert target from 2D UI to 3D FX
		initialPosition = Camera.mainCamera.WorldToScreenPoint(Player.Instance.GetComponentInChildren<CharacterController> ().transform.position);
		// The HUD leg starts at the player, not at the collected item; with the magnet the same
		// coin is reused, so it carries on from where the first tween ended.
		initialPosition = fxCamera.ScreenToWorldPoint(initialPosition);

		if(newCoin == null)
		{
			newCoin = GetFromPool(initialPosition);
		}
		
		iTween.MoveTo
			(newCoin, iTween.Hash("x", endPosition1.x + offset[0], "y", endPosition1.y + offset[1],"z", endPosition1.z, "easeType", iTween.EaseType.easeOutQuad, "time", 1)); //we use iTween to move our instance from the initial point to the destined GUI image
		iTween.RotateBy (newCoin, iTween.Hash("y", 1, "time", 0.8f, "easetype", iTween.EaseType.easeInOutQuad)); //and rotate it
		
		// Each pickup counts as one coin toward tasks.
		TaskInfoSend tInfoSend = new TaskInfoSend(TaskType.C_COINS, 1);
		(TaskToDoManager.Instance).BroadcastMessage("UpdateTaskInfo", tInfoSend);		
	}
	public void MoveCoinToHud(Vector3 pos)
	{
		StartCoroutine(MoveCoinDelayed(pos));
	}
	public void MoveCoinToHud_Silver(Vector3 pos)
    {
		StartCoroutine(MoveCoinDelayed_plants(pos));
	}
	/// <summary>
	/// Bag pickup: the coin rises 2 units for about 0.8 s, flies to the HUD in 0.5 s, then adds 10
	/// coins and is destroyed rather than pooled.
	/// </summary>
	public IEnumerator MoveCoinDelayed(Vector3 pos)
	{
	    GameObject coin = GoldCoinToCreate;
	    Camera fxCamera = this.fxCamera;
		
		Vector3 initialPosition = Camera.mainCamera.WorldToScreenPoint(pos);
		initialPosition = fxCamera.ScreenToWorldPoint(initialPosition);
		
		GameObject coinInstance = (GameObject)GameObject.Instantiate(coin, initialPosition, Quaternion.identity);
		// Doubled so the bag coin reads larger than a normal pickup.
		coinInstance.transform.localScale *= 2f;
		
	    iTween.MoveAdd(coinInstance, iTween.Hash("y", 2, "time", 1));
	    GameObject actualCoin = coinInstance.GetComponentInChildren<MeshFilter>().gameObject;
	    iTween.RotateBy (actualCoin, iTween.Hash("y", 1, "time", 1f, "easetype", iTween.EaseType.linear));
	    yield return new WaitForSeconds (0.8f);

		GameObject coinGUI = GameObject.Find("Credits Text"); //We find the GUI element
		Camera uiCamera = (GameObject.Find("2D UICamera")).camera;
		Vector3 endPosition = uiCamera.WorldToScreenPoint(coinGUI.transform.position); //the transform we defined as the coin's destination
		// Fixed depth of 5 here, not zDistance.
		endPosition.z = 5.0f; //we set the same zDistance to the destination, could be different according to the GUI camera
		endPosition = fxCamera.ScreenToWorldPoint(endPosition); //convert target from 2D UI to 3D FX
		
	    iTween.MoveTo
			(coinInstance, iTween.Hash("x", endPosition.x + 0.3f, "y", endPosition.y + 0.25f, "z", endPosition.z, "easeType", iTween.EaseType.easeOutQuad, "time", 0.5f)); //we use iTween to move our instance from the initial point to the destined GUI image
	    yield return new WaitForSeconds (0.5f);
		
		MonoSingleton<PlayerProgressionManager>.Instance.PickedCoins += 10;
		TaskInfoSend tInfoSend = new TaskInfoSend(TaskType.C_COINS, 10);
		(TaskToDoManager.Instance).BroadcastMessage("UpdateTaskInfo", tInfoSend);
		
		Destroy (coinInstance); //Kill the instance of the coin
	}
	
	/// <summary>
	/// Same flight as MoveCoinDelayed using the normal coin, but it adds only one coin and sends no
	/// task update.
	/// </summary>
	public IEnumerator MoveCoinDelayed_plants(Vector3 pos)
	{
		GameObject coin = coinToCreate;
	    Camera fxCamera = this.fxCamera;
		
		Vector3 initialPosition = Camera.mainCamera.WorldToScreenPoint(pos);
		initialPosition = fxCamera.ScreenToWorldPoint(initialPosition);
		
		GameObject coinInstance = (GameObject)GameObject.Instantiate(coin, initialPosition, Quaternion.identity);
		coinInstance.transform.localScale *= 2f;
		
	    iTween.MoveAdd(coinInstance, iTween.Hash("y", 2, "time", 1));
	    GameObject actualCoin = coinInstance.GetComponentInChildren<MeshFilter>().gameObject;
	    iTween.RotateBy (actualCoin, iTween.Hash("y", 1, "time", 1f, "easetype", iTween.EaseType.linear));
	    yield return new WaitForSeconds (0.8f);

		GameObject coinGUI = GameObject.Find("Credits Text"); //We find the GUI element
	    Camera uiCamera = (GameObject.Find("2D UICamera")).camera;
		Vector3 endPosition = uiCamera.WorldToScreenPoint(coinGUI.transform.position); //the transform we defined as the coin's destination
		endPosition.z = 5.0f; //we set the same zDistance to the destination, could be different according to the GUI camera
		endPosition = fxCamera.ScreenToWorldPoint(endPosition); //convert target from 2D UI to 3D FX
		
	    iTween.MoveTo
			(coinInstance, iTween.Hash("x", endPosition.x + 0.3f, "y", endPosition.y + 0.25f, "z", endPosition.z, "easeType", iTween.EaseType.easeOutQuad, "time", 0.5f)); //we use iTween to move our instance from the initial point to the destined GUI image
	    yield return new WaitForSeconds (0.5f);

	    MonoSingleton<PlayerProgressionManager>.Instance.PickedCoins++; //increase the number of coins after X seconds according to when animation is finished

		Destroy (coinInstance); //Kill the instance of the coin
        
  }

}

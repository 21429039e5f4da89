/*
 * When a collider named Enemy or Enemy2 that carries an Enemy component enters the trigger, calls
 * its OnHit and runs the Player book's hit recipe.
 */
using UnityEngine;

public class CutlassHit : MonoBehaviour {
	
	void OnTriggerEnter(Collider other)
	{
		if (other.name == "Enemy" || other.name == "Enemy2")
		{
			Enemy enemy = other.GetComponent<Enemy>();
			if(enemy)
			{
				enemy.OnHit();
				
				CookeryBook levelBook = CookeryLibrary.Instance.GetBook("Player");
				if (levelBook != null)
					levelBook.ExecuteRecipe(Recipe.ERecipeName.eEnemyHit);

			}
		}
	}
	
}

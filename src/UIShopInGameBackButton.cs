/*
 * Closes the in-game shop through the HudInGameShop singleton when clicked.
 */
using UnityEngine;

public class UIShopInGameBackButton : MonoBehaviour
{
	public void OnClick()
	{
		MonoSingleton<HudInGameShop>.Instance.Close();
	}
}

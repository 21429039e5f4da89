/*
 * Scene singleton holding inspector-assigned menu objects, including current and previous menu
 * slots.
 */
using UnityEngine;

public class MenusGOHelper : MonoSingleton<MenusGOHelper>
{
	
	public GameObject MarathonModeMenu;
	public GameObject StoreMenu;
	public GameObject StoryModeMenu;
	public GameObject CurrentMenu;
	public GameObject PreviousMenu;
	
}

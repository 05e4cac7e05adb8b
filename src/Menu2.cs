/*
 * Shows the three preview bullets at their start positions whenever this panel is enabled, and
 * hides them back at those positions when it is disabled or destroyed. It relies on Menu.Awake
 * having already created obj1 to obj3 and set Menu.mainMenu.
 */
using UnityEngine;

public class Menu2 : MonoBehaviour {
	
	void OnEnable()
	{
		Menu.mainMenu.obj1.transform.position = Menu.mainMenu.pos[0];
		Menu.mainMenu.obj1.SetActive(true);
		Menu.mainMenu.obj2.transform.position = Menu.mainMenu.pos[1];
		Menu.mainMenu.obj2.SetActive(true);
		Menu.mainMenu.obj3.transform.position = Menu.mainMenu.pos[2];
		Menu.mainMenu.obj3.SetActive(true);
		

	}
	void OnDisable()
	{
		Menu.mainMenu.obj1.transform.position = Menu.mainMenu.pos[0];
		Menu.mainMenu.obj1.SetActive(false);
		Menu.mainMenu.obj2.transform.position = Menu.mainMenu.pos[1];
		Menu.mainMenu.obj2.SetActive(false);
		Menu.mainMenu.obj3.transform.position = Menu.mainMenu.pos[2];
		Menu.mainMenu.obj3.SetActive(false);
	}
	
	
	void OnDestroy()
	{
		Menu.mainMenu.obj1.transform.position = Menu.mainMenu.pos[0];
		Menu.mainMenu.obj1.SetActive(false);
		Menu.mainMenu.obj2.transform.position = Menu.mainMenu.pos[1];
		Menu.mainMenu.obj2.SetActive(false);
		Menu.mainMenu.obj3.transform.position = Menu.mainMenu.pos[2];
		Menu.mainMenu.obj3.SetActive(false);
	}
}
